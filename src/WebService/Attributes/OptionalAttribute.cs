using System;

namespace Lorsalix.App.WebService.Attributes
{
    /// <summary>
    /// Optional attribute.  To indicate that this is optional field for *CreateRequest model
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    public class OptionalAttribute : Attribute
    {
    }
}
