/*
 * Serializable pair of a resource type and an amount in tons.
 */
using System;

namespace Assets.Code.Model
{
    [Serializable]
    public class ResourceQuantity
    {
        public ResourceType ResourceType;
        public int Tons;
    }
}
