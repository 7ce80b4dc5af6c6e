// Stand-in for Svelto's task runner, in the global namespace where the project's files name it:
// tasks run as coroutines of one hidden engine object.
using System.Collections;
using Svelto.Tasks;
using UnityEngine;

public class TaskRunner
{
    static TaskRunner instance;
    MonoTaskBehaviour host;

    public static TaskRunner Instance => instance ??= new TaskRunner();

    internal MonoTaskBehaviour Host()
    {
        if (host == null)
            host = new GameObject("TaskRunner").AddComponent<MonoTaskBehaviour>();
        return host;
    }

    public void Run(IEnumerator task) => CreateTask(task).Start();

    public TaskRoutine CreateTask(IEnumerator task) => new TaskRoutine(task);
}
