/*
 * Holds the shared tuning values for flocking and the tags that identify kinds of entity.
 */
using Microsoft.Xna.Framework;

namespace AlvaTec
{
    public struct AIParameters
    {
        /// <summary>
        /// Cohesion scales its pull by the span between detectionDist and separationDist.
        /// </summary>
        public float detectionDist;
        public float separationDist;

        public float moveInOldDirInfluence;
        public float moveInFlockDirInfluence;
        public float moveInRandomDirInfluence;
        public float maxTurnRadians;

        public float perMemberWeight;
        public float perDangerWeight;


    }

    public enum EntityType
    {
        Generic,
        Cow,
        Horse,
        Dynamite,
        Baddy,
        Flag

    }
}
