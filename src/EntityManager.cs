using System;
using System.Collections.Generic;
using UnityEngine;

public class EntityManager : Singleton<EntityManager> {
    private HashSet<IEntity> entities = new HashSet<IEntity>();
    private List<IEntity> add_list = new List<IEntity>();

    /// <summary>
    /// Needs a public parameterless constructor; the new entity is not registered until AddEntity
    /// is called.
    /// </summary>
    public T CreatEntity<T>() where T : IEntity {
        return Activator.CreateInstance<T>();
    }

    public void AddEntity(IEntity entity) {
        add_list.Add(entity);
    }

    /// <summary>
    /// Entities added since the last update join the set, then every entity is updated.
    /// </summary>
    public override void Update(float time) {
        base.Update(time);
        entities.UnionWith(add_list);
        add_list.Clear();
        foreach (var entity in entities) {
            entity.Update(time);
        }
    }
}
