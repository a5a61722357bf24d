/*
 * Request carrying a user id, and a response returning that user's signature text with the
 * CommonDTO status fields.
 */
using System;

namespace GalteTec.Client.Cytebex.ERegistration.Common.Domain
{
    public class UserSignatureOutput : CommonDTO
    {
        public String siganture { get; set; }
    }

    public class UserSignatureInput
    {
        public String userid { get; set; }
    }
}
