/*
 * A message board post whose target trusts sit in TrustIds, with TrustIdsAsString giving a cached
 * display form of that list.
 */
using System;
using System.Collections.Generic;
using System.Web;
using GalteTec.Client.Cytebex.ERegistration.Common.Helper;

namespace GalteTec.Client.Cytebex.ERegistration.Common.Entity
{
    public class MessageBoard : EntityBase
    {
        public String MessageBoardId { get; set; }
        public String MessageBoardTitle { get; set; }
        public String MessageBoardContents { get; set; }
        public bool IsGlobal { get; set; }
        public String ContractId { get; set; }
        public bool IsTicker { get; set; }

        /// <summary>
        /// This is a public field rather than a property, and it starts as an empty list so Count
        /// can be read without a null check.
        /// </summary>
        public List<String> TrustIds = new List<string>();

        private String trustIdsAsString;

        /// <summary>
        /// The value is computed on the first read and then kept; because the cache is refilled
        /// only when it is empty, later changes to TrustIds do not alter it.
        /// </summary>
        public String TrustIdsAsString
        {
            get
            {
                if (string.IsNullOrEmpty(trustIdsAsString))
                {
                    if (TrustIds.Count > 0)
                    {
                        trustIdsAsString = TrustIds.ConvertListToCommaDelimited(false);
                    }
                    else
                    {
                        // An empty list yields the literal "None", which is non-empty and so also
                        // stays cached.
                        trustIdsAsString = "None";
                    }
                }
                return trustIdsAsString;
            }
        }
    }
}
