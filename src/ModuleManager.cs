/*
 * Keeps one Module per type and saves them through ISerializable. Deserialization fills
 * modulelList. Init copies that list into dic, creates a default instance for every Module subtype
 * not yet present, then calls Init on each module. Update forwards to every module in dic.
 * GetObjectData rebuilds modulelList from dic before serializing, so whatever dic holds is what
 * gets saved.
 */
using System.Collections.Generic;
using System;
using System.Runtime.Serialization;
using UnityEngine;

[Serializable]
public class ModuleManager : Singleton<ModuleManager>, IContext, ISerializable {
    [Serialize("Version", false)]
    public string Version = "";

    [Serialize("modulelList", false)]
    private List<Module> modulelList = new List<Module>();

    private Dictionary<Type, Module> dic = new Dictionary<Type, Module>();

    public ModuleManager() { }

    /// <summary>
    /// Extend.Deserialize fills the marked fields. dic stays empty until Init runs.
    /// </summary>
    public ModuleManager(SerializationInfo info, StreamingContext context) => Extend.Deserialize(this, info);

    public T GetModule<T>() where T : Module {
        var type = typeof(T);
        return GetModule(type) as T;
    }

    /// <summary>
    /// Creates a missing module with its parameterless constructor and caches it. A type that is
    /// not a Module is cached as null.
    /// </summary>
    public Module GetModule(Type type) {
        if (!dic.ContainsKey(type)) {
            var module = Activator.CreateInstance(type) as Module;
            dic.Add(type, module);
        }

        return dic[type];
    }

    public void Init() {
        // Always overwrites the saved Version with the running app's version.
        Version = Application.version;
        foreach (var item in modulelList) {
            // Uses indexer assignment, so a saved module replaces any module already registered
            // for its type, such as one added by AddModel.
            dic[item.GetType()] = item;
        }

        CreatModels();
        foreach (var model in dic.Values) {
            model.Init();
        }
    }

    public override void Update(float time) {
        base.Update(time);
        foreach (var model in dic.Values) {
            model.Update(time);
        }
    }

    public void GetObjectData(SerializationInfo info, StreamingContext context) {
        modulelList.Clear();
        foreach (var model in dic.Values) {
            modulelList.Add(model);
        }

        Extend.Serialize(this, info);
    }

    /// <summary>
    /// Keys by the compile-time type T rather than model.GetType(). An existing entry wins and the
    /// new model is ignored.
    /// </summary>
    public void AddModel<T>(T model) where T : Module {
        var type = typeof(T);
        if (!dic.ContainsKey(type)) {
            dic.Add(type, model);
        }
    }

    private void CreatModels() {
        var list = TypeExtend.GetSubTypes(typeof(Module));
        foreach (var item in list) {
            if (!dic.ContainsKey(item)) {
                var module = Activator.CreateInstance(item) as Module;
                dic.Add(item, module);
            }
        }
    }

    /// <summary>
    /// Replaces only the dictionary and leaves modulelList alone. A GetObjectData call made before
    /// modules are re-added saves an empty list.
    /// </summary>
    public void ClearAllModel() {
        dic = new Dictionary<Type, Module>();
    }
}
