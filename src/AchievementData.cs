public class AchievementData
{
    /// <summary>
    /// Plain record of one achievement: name, target text, points, current and target counts, and
    /// two integer status fields.
    /// </summary>
    public int ID { get; set; }

    public string Name { get; set; }

    public string Target { get; set; }

    public int Points { get; set; }

    public int IsGotIt { get; set; }

    public int NowCount { get; set; }

    public int TargetCount { get; set; }

    public int Reported { get; set; }
}
