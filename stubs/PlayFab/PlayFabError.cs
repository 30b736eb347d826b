// Stand-in for PlayFab's error answer: what the error callback of a refused call receives.
namespace PlayFab
{
    public class PlayFabError
    {
        public string ErrorMessage;
    }
}
