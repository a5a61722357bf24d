/*
 * Link between a user and a contract, with the contract's name copied alongside the ids.
 */
using System;

namespace GalteTec.Client.Cytebex.ERegistration.Common.Entity
{
    public class UserContract : EntityBase
    {
        public String UserContractId { get; set; }
        public String UserId { get; set; }
        public String ContractId { get; set; }
        public String ContractName { get; set; }
        
    }
}
