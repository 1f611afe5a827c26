// Stand-in for the MonoSkin plug-in's binder attribute, which marks a class generated for a skin.
using System;

[AttributeUsage(AttributeTargets.Class)]
public class GameBindBinderAttribute : Attribute
{
    public GameBindBinderAttribute(Type type) { }
}
