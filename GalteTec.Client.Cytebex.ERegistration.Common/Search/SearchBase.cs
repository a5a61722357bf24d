/*
 * Abstract, serializable base that gives every search class in this namespace a nullable
 * MaxResults value.
 */
using System;

namespace GalteTec.Client.Cytebex.ERegistration.Common.Search
{
    [Serializable]
    public abstract class SearchBase
    {
        public int? MaxResults { get; set; }
    }
}
