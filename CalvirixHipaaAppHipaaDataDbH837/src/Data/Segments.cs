/*
 * Empty GenericSegment subclasses that only tag which segment a property holds; the elements stay
 * in DataElement.
 */
using Calvirix.Hipaa.Data;

namespace Calvirix.Hipaa.Data.Segment
{
    public class DTP : GenericSegment { }
    public class PWK : GenericSegment { }
    public class REF : GenericSegment { }
    public class K3 : GenericSegment { }
    public class CRC : GenericSegment { }
    public class CR1 : GenericSegment { }
    public class CR2 : GenericSegment { }
    public class CN1 : GenericSegment { }
    public class HCP : GenericSegment { }
}
