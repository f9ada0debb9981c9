/*
 * Ordered list of behaviors an entity runs against one entity type.
 */
using System.Collections.Generic;

namespace AlvaTec
{
    public class Behaviors : List<Behavior>
    {
    }
}
