public enum TaskState
{
    /// <summary>
    /// NONE is 0; the states follow at 1 to 3 in the order listed.
    /// </summary>
    NONE = 0,

    IN_PROGRESS = 1,        //任务进行中
    COMPLETED = 2,        //任务已完成：已做过的
    RECEIVED = 3         //已领取奖励
}
