namespace ME3_CZ_Installer
{
    static class ProgressInfo
    {
        /// <summary>
        /// Turns the percent of the running task into the percent of all tasks.
        /// </summary>
        public static int CombineProgressPercentage(int finishedTasks, int totalTasks, int taskPercent)
        {
            return (finishedTasks * 100 + taskPercent) / totalTasks;
        }
    }
}
