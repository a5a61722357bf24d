/*
 * Empty subclass; all of its state comes from EntityBase.
 */
using GalteTec.Client.Cytebex.ERegistration.Common.Helper;

namespace GalteTec.Client.Cytebex.ERegistration.Common.Entity
{
    public class NMConfig : EntityBase
    {
    }
}
