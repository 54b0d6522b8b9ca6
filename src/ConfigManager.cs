/*
 * Loads Config assets from Resources at "Configs/" plus the type name through ResourcesManager,
 * calls Init once on first load, and caches them by type. BasicConfic lazily caches the
 * BasicDateCfg entry at index 1.
 */
using System;
using System.Collections.Generic;
using GameConfig;

public class ConfigManager : Singleton<ConfigManager>, IConfigData {
    private Dictionary<Type, Config> configs = new Dictionary<Type, Config>();

    private BasicDate basicConfic;

    public BasicDate BasicConfic =>
        basicConfic != null ? basicConfic : basicConfic = GetConfig<BasicDateCfg>()[1];

    public T GetConfig<T>() where T : Config {
        var type = typeof(T);
        return GetConfig(type) as T;
    }

    private Config GetConfig(Type type) {
        if (!configs.ContainsKey(type)) {
            var config = Singleton<ResourcesManager>.Instance.LoadAsset<Config>("Configs/" + type.Name);
            // A failed load is not cached, so the next request tries to load again.
            if (config == null) {
                return null;
            }

            configs.Add(type, config);
            config.Init();
        }

        return configs[type];
    }
}
