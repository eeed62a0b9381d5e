using Xunit;
[Collection("Host")]
public class TmpDump
{
    [Fact]
    public void Dump()
    {
        var t = new EnemyAndTriggerTests();
        var f = typeof(EnemyAndTriggerTests).GetField("Log", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
        var log = (System.Collections.Generic.List<string>)f.GetValue(null);
        var sb = new System.Text.StringBuilder();
        foreach (var m in new System.Action[] { t.BulletsKillASimpleEnemy, t.SpikesHurtThePlayerOnContact, t.ATriggerOpensADoorAndLaunchesAPool, t.AnEarthExplosionRemovesAnEarthWall })
        {
            try { m(); sb.AppendLine("PASS " + m.Method.Name); } catch (System.Exception e) { sb.AppendLine("FAIL " + m.Method.Name + " " + e.Message); }
            foreach (var l in log) if (l.StartsWith("[exception]") || l.StartsWith("[error]")) sb.AppendLine("   " + l.Split('\n')[0] + " | " + (l.Split('\n').Length > 1 ? l.Split('\n')[1] : ""));
        }
        System.IO.File.WriteAllText("/tmp/dump.txt", sb.ToString());
    }
}
