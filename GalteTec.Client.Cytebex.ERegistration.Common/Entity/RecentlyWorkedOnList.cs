/*
 * One recently used patient; PatientFullName is stored on its own and is not built from the first
 * and last name fields.
 */
using System;
using GalteTec.Client.Cytebex.ERegistration.Common.Helper;

namespace GalteTec.Client.Cytebex.ERegistration.Common.Entity
{
    public class RecentlyWorkedOnList : EntityBase
    {
        public String PatientID { get; set; }
        public String PatientFirstName { get; set; }
        public String PatientLastName { get; set; }
        public String PatientFullName { get; set; }
    }
}
