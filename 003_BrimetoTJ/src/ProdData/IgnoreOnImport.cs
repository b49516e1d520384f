using System;

namespace Brimeto.TJ.ProdData
{
    /// <summary>
    /// Marks a production data field that keeps its place in the layout but is left out when
    /// production data is imported.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class IgnoreOnImportAttribute : Attribute
    {
    }
}
