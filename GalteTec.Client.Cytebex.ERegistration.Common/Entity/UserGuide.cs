/*
 * Holds a user guide entry in a folder with its file format. It has two role lists that are
 * created empty with each instance.
 */
using System;
using System.Collections.Generic;

namespace GalteTec.Client.Cytebex.ERegistration.Common.Entity
{
    [Serializable]
    public class UserGuide : EntityBase
    {
        //Table fields 
        public string UserGuideId { get; set; }
        public string UserGuideFolderId { get; set; }
        public string UserGuideAutoNumber { get; set; }
        public string UserGuideDescription { get; set; }
        public string UserGuideInformation { get; set; }
        
        public string FileFormatId { get; set; }
        public string FileFormatDescription { get; set; }
        public string FileFormatShortcode { get; set; }
        /// <summary>
        /// RoleIds and RoleShortcodes are separate public fields, and nothing here keeps them the
        /// same length or order.
        /// </summary>
        public List<string> RoleIds = new List<string>();
        public List<string> RoleShortcodes = new List<string>();
        

        public UserGuide()
        {

        }
    }   
}
