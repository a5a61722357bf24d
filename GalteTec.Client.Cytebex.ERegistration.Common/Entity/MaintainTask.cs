/*
 * A task entry tied to an activity type, holding both the type id and its text, a favourite flag
 * and created/modified times; unset DateTime members hold DateTime.MinValue.
 */
using System;
using GalteTec.Client.Cytebex.ERegistration.Common.Helper;

namespace GalteTec.Client.Cytebex.ERegistration.Common.Entity
{
    public class MaintainTask : EntityBase
    {
        public String TaskId { get; set; }
        public String ActivityTypeId { get; set; }
        public String ActivityType { get; set; }
        public String ActivityTask { get; set; }
        public Boolean IsFavourite { get; set; }
        public DateTime Created { get; set; }
        public DateTime Modified { get; set; }
        public String UserId { get; set; }
    }
}
