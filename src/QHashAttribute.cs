using System;

/// <summary>
/// Marks a request field whose value goes into the request hash ("code" = MD5 of the marked
/// fields, in declaration order). With Hide set, the value is hashed but not sent as a field.
/// </summary>
[AttributeUsage(AttributeTargets.Field, AllowMultiple = false, Inherited = true)]
public class QHashAttribute : Attribute
{
    public bool Hide = false;
}

/// <summary>
/// Marks a request field that travels inside the "ahcd" parameter instead of as a plain field.
/// </summary>
[AttributeUsage(AttributeTargets.Field, AllowMultiple = false, Inherited = true)]
public class QCryptAttribute : Attribute
{
}
