using System;
using System.IO;
using Xunit;

// The tests read what the scripts log to the console, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Log
{
    /// <summary>Runs the action and gives back what it logged.</summary>
    public static string Of(Action action)
    {
        TextWriter previous = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(previous);
        }
        return log.ToString();
    }
}
