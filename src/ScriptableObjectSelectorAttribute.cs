using System;

/// <summary>
/// Marks a field that the editor fills with an asset of the given ScriptableObject type.
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class ScriptableObjectSelectorAttribute : Attribute
{
    public ScriptableObjectSelectorAttribute(Type type)
    {
    }
}
