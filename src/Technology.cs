using System;
using System.Collections.Generic;

namespace Assets.Code.Model
{
    [Serializable]
    public class Technology
    {
        public TechnologyType Type;
        /// <summary>Alternatives: any single entry pays for a repair.</summary>
        public List<TechnologyResource> ToRepair = new List<TechnologyResource>();
        public List<TechnologyResource> ToScavenge = new List<TechnologyResource>();
    }
}
