using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace MIMENIX.Tools.ExportToDatabase.TrackItMeasParameterDlg
{
    public static class ObservableCollectionExtensions
    {
        /// <summary>
        /// Sorts the collection in place by the items' own order, moving items so that bound views
        /// follow.
        /// </summary>
        public static void Sort<T>(this ObservableCollection<T> p_oCollection) where T : IComparable<T>
        {
            var l_oSorted = p_oCollection.OrderBy(x => x).ToList();
            for (var i = 0; i < l_oSorted.Count; i++)
                p_oCollection.Move(p_oCollection.IndexOf(l_oSorted[i]), i);
        }
    }
}
