using System.Collections.Generic;

namespace Calvirix.Hipaa.Data
{
    /// <summary>
    /// One parsed EDI segment: its data elements in order, the segment ID first.
    /// </summary>
    public class GenericSegment
    {
        public List<string> DataElement { get; set; } = new List<string>();
        public char? ComponentDeDelimiter { get; set; }

        /// <summary>
        /// The elements joined by the X12 element separator, for example "PER*IC*JOHN".
        /// </summary>
        public override string ToString()
        {
            return string.Join("*", DataElement);
        }
    }
}
