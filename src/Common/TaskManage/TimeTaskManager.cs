/*
 * Runs delayed TimeTask commands. On every frame, Update checks each queued task against server
 * time and runs those whose StartTime plus Duration has been reached.
 */
using System.Collections.Generic;
using Common.Base;
using NetProto;

public class TimeTaskManager : MonoSingleton<TimeTaskManager>
{
    int timerNext = 0;
    List<TimeTask> commandsList = new List<TimeTask>(16);
    public void AddCommand(TimeTask command)
    {
        commandsList.Add(command);
    }

    public void RemoveCommand(TimeTask command)
    {
        commandsList.Remove(command);
    }

    /// <summary>
    /// The command leaves the list before it runs, so it fires only once.
    /// </summary>
    void Excute(TimeTask command)
    {
        RemoveCommand(command);
        command.Excute();
    }

    void Update()
    {
        timerNext++;
        CheckCommand();
    }

    public void CheckCommand()
    {
        // Walks backward because Excute removes the current element, and going forward would skip
        // the next one.
        for(int i = commandsList.Count - 1; i >= 0; i--)
        {
            if(ServerTimer.GetInstance().GetServerTime() >= commandsList[i].StartTime + (ulong)commandsList[i].Duration)
            {
                Excute(commandsList[i]);
            }
        }
    }

    public override void OnUninitSingleton()
    {
        
    }
}
public class TimeTask
{
    /// <summary>
    /// Shared counter; ids start at 10000 and rise by one for each task created.
    /// </summary>
    public static int index = 10000;
    public int id;
    public int Duration;
    public ulong  StartTime;
    public TimeTask(int t, ulong startTimeInt)
    {
        Duration = t;
        StartTime = startTimeInt;
        id = index;
        index++;
    }

    public virtual void Excute()
    {

    }
}
