using System.Collections.Generic;
using System.Linq;
using MIMENIXScansLib59;

namespace MIMENIX.Scans.Adapter
{
    /// <summary>
    /// The scans of a scans collection as a list, in the collection's order.
    /// </summary>
    public class ScansExt : List<IPTWScan>
    {
        public ScansExt(IPTWScans p_oScans)
            : base(Enumerable.Range(0, p_oScans.Count).Select(p_oScans.Item))
        {
        }
    }
}
