using System;
using System.Linq;
using VQData;
using VQModel;

namespace BRARALOR.administrator.core.sources
{
    public class MembershipData
    {
        /// <summary>
        /// Returns the module names of a role (core_role.module split on ","), or an empty array
        /// for an unknown role or one with no modules.
        /// </summary>
        public static string[] GetModuleByRoleId(int roleid)
        {
            UILayer<CoreModelDataContext> ui = new UILayer<CoreModelDataContext>();
            core_role role = ui.Get<core_role>(r => r.role_id == roleid);
            ui.Dispose();
            if (role == null || string.IsNullOrEmpty(role.module)) return new string[] { };
            return role.module.Split(',');
        }
    }
}
