/*
 * Serializable pairing of a resource type with an integer quantity.
 */
using System;

namespace Assets.Code.Model
{
    [Serializable]
    public class TechnologyResource
    {
        public ResourceType ResourceType;
        public int Quantity;
    }
}
