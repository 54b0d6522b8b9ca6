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
        var entity = Activator.CreateInstance<T>();
        return entity;
    }

    public void AddEntity(IEntity entity) {
        add_list.Add(entity);
    }
}
