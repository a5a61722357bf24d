/*
 * A user guide folder with id, name and auto-number as text, and an IsDeleted flag that defaults
 * to false.
 */
using System;

namespace GalteTec.Client.Cytebex.ERegistration.Common.Entity
{
    public class UserGuideFolder:EntityBase
    {
        public String UserGuideFolderId { get; set; }
        public String UserGuideFolderName { get; set; }
        public String UserGuideFolderAutoNumber { get; set; }
        public bool IsDeleted { get; set; }
    }
}
