using AlvaTec;

namespace CyraFen.GameObjects.ObjectHandler
{
    /// <summary>
    /// Marker that only holds positional data about a particular object.
    /// </summary>
    class AddMarkerObject
    {
        /// <summary>
        /// The class declares no fields, so an instance carries no state.
        /// </summary>
        public AddMarkerObject()
        {
        }

    }
}
