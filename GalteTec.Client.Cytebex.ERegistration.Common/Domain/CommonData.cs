/*
 * Three lookup shapes, each an id with a name, whose ids are integers, unlike the master-data
 * lookups in Masters.cs whose ids are strings.
 */
using System;

namespace  GalteTec.Client.Cytebex.ERegistration.Common.Domain
{
    public class TrsutActivitySourceType
    {
        public Int32 Id { get; set; }
        public String Name { get; set; }
    }

    public class HCPActivitySourceType
    {
        public Int32 Id { get; set; }
        public String Name { get; set; }
    }

    public class PatientType
    {
        public Int32 Id { get; set; }
        public String Name { get; set; }
    }
}
