/*
 * Edge between two card vertices; PhomGraph points it from a vertex already present to the newly
 * added one.
 */
using CardLib.Graph;
using System.Linq;

namespace PhomLib.Graph
{
    public class PhomEdge : Edge<PhomVertex>
    {
        public PhomEdge(PhomVertex from , PhomVertex to)
        {
            From = from;
            To = to;
        }

        public override string ToString()
        {
            return " ---------> from " + From + " --------> " + To;
        }
    }


}
