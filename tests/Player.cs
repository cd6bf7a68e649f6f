using System;
using System.Diagnostics;
using System.IO;

/// <summary>
/// Starts the example for one test, as a player would, and types commands into it.
/// </summary>
public abstract class Player : IDisposable
{
    readonly Process example = Process.Start(new ProcessStartInfo("dotnet")
    {
        ArgumentList = { Path.Combine(AppContext.BaseDirectory, "Example.dll") },
        RedirectStandardInput = true,
        RedirectStandardOutput = true
    });

    /// <summary>
    /// Runs the commands and returns what the last one printed: its log lines, then the screen line.
    /// </summary>
    protected string Do(params string[] commands)
    {
        string printed = string.Empty;
        foreach (string command in commands)
        {
            example.StandardInput.WriteLine(command);
            printed = string.Empty;
            for (string line = string.Empty; line != null && !line.StartsWith("scene=");)
            {
                line = example.StandardOutput.ReadLine();
                printed += line + "\n";
            }
        }
        return printed;
    }

    /// <summary>
    /// The selection screen's choice of a level, then its GamePlay scene.
    /// </summary>
    protected void Play(string goals)
    {
        Do("level " + goals, "load GamePlay");
    }

    public void Dispose()
    {
        example.StandardInput.Close();
        example.WaitForExit();
    }
}
