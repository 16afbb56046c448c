namespace SELVILOR.MuiBlazor;

/// <summary>
/// Runtime extension functions for object
/// </summary>
public static class ObjectExtensions
{
    /// <summary>
    /// There are times when we need to store objects but we want to get them back as the actual object type.
   /// This extension method will get us the object out of the store as the requested type if it is possible.
    /// </summary>
    /// <typeparam name="T">The object type to return as</typeparam>
    /// <returns></returns>
    public static T? As<T>(this object self)
    {
        //The as keyword does not work with generic type parameter, as it cannot guarantee that the returned value is a type of T
        if (self is T t)
        {
            return t;
        }
        else
        {
            return default!;
        }
    }
}
