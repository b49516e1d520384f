using System;
using System.Collections.Generic;

namespace Brimeto.TJ.FIDarwinTrackerWrapper
{
    /// <summary>
    /// One quantity of a blob: the readings Centroid feeds it, valid and invalid, since the last
    /// Initialise.
    /// </summary>
    public class Entry
    {
        public List<Double> Values = new List<Double>();
        public int InvalidCount;

        public void Initialise()
        {
            Values.Clear();
            InvalidCount = 0;
        }

        public void Add(Boolean Valid, Double Value)
        {
            if (Valid)
                Values.Add(Value);
            else
                InvalidCount++;
        }
    }
}
