using System;
using System.Collections.Generic;

/// <summary>
/// Tasks that wait for the main window; each run dispatches "TaskQueueComple" with its id.
/// </summary>
public class TaskQueueManager : Singleton<TaskQueueManager>
{
    Queue<(string id, Action action)> tasks = new Queue<(string, Action)>();

    public void Add(string id, Action action)
    {
        tasks.Enqueue((id, action));
    }

    public void Execute()
    {
        while (tasks.Count > 0)
        {
            var task = tasks.Dequeue();
            task.action();
            Singleton<EventManager>.Instance.Dispatch("TaskQueueComple", task.id);
        }
    }
}
