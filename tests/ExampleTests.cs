/*
 * Runs Program.Main with a key script on standard input while capturing both output streams. It
 * checks the status lines at frames 30 and 40 and the refusal of a malformed script line.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

public class ExampleTests : LevelTest
{
    [Fact]
    public void KeyScriptPlaysAndPrintsStatusLines()
    {
        TextWriter errors = Console.Error;
        StringWriter error = new StringWriter();
        // Each line is a frame count and an optional key. "5 Jump" is refused, so only 30 plus 10
        // frames run, giving status lines at frames 30 and 40.
        Console.SetIn(new StringReader("30 RightArrow\n5 Jump\n10\n"));
        Console.SetError(error);
        string[] lines;
        try
        {
            lines = Output(Program.Main).Split('\n').Where(l => l.StartsWith("frame")).ToArray();
        }
        finally
        {
            // The error stream is restored even if Main throws.
            Console.SetError(errors);
        }

        Assert.Equal(2, lines.Length);
        Assert.StartsWith("frame 30: Igor (-", lines[0]);
        Assert.DoesNotContain("Igor (-14.00", lines[0]);
        Assert.Matches(@"^frame 40: Igor \(.*\) orbs \d, Ferdinor \(.*\) orbs 0, orb at \(", lines[1]);
        Assert.Equal("cannot read: 5 Jump", error.ToString().Trim());
    }
}
