/// <summary>
/// Task numbers, the indices of DataTasksForRace.ListTasks.
/// </summary>
public static class DataTasksType
{
    public const int Task1 = 0;
    public const int Task2 = 1;
    public const int Task3 = 2;
    public const int Task4 = 3;
    public const int Task5 = 4;
    public const int Task6 = 5;
}
