/// <summary>
/// Notification permission states; NotDetermined is zero and the default.
/// </summary>
public enum OSNotificationPermission
{
   NotDetermined,
   Denied,      
   Authorized   
}
