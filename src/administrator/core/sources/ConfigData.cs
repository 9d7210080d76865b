/*
 * Loads the whole core_config table into a key-to-value dictionary so callers can look settings up
 * by key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VQData;
using VQModel;

namespace BRARALOR.administrator.core.sources
{
    public class ConfigData
    {
        /// <summary>
        /// Returns every core_config row as config_key => config_value.
        /// </summary>
        public Dictionary<string, string> GetConfigToDic()
        {
            UILayer<CoreModelDataContext> ui = new UILayer<CoreModelDataContext>();
            // ToDictionary throws if two rows share a config_key or a key is null, so every
            // config_key must be set and unique.
            Dictionary<string, string> dic = ui.List<core_config>().ToDictionary(c => c.config_key, c => c.config_value);
            ui.Dispose();
            return dic;
        }
    }
}
