/*
 * Runs the SvnDirCleaner program in-process on fresh temp trees built by Tree, then checks that
 * ".svn" and nested ".cvs" folders are gone while "my.svn" and ordinary files remain.
 */
using System;
using System.IO;
using System.Reflection;
using Xunit;

public class Tests
{
    static string Tree()
    {
        string root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        Directory.CreateDirectory(Path.Combine(root, ".svn", "sub"));
        Directory.CreateDirectory(Path.Combine(root, "a", ".cvs"));
        Directory.CreateDirectory(Path.Combine(root, "my.svn"));
        string locked = Path.Combine(root, ".svn", "entries");
        File.WriteAllText(locked, "x");
        // The read-only file means the tests only pass if folders holding such files are still
        // removed.
        File.SetAttributes(locked, FileAttributes.ReadOnly);
        File.WriteAllText(Path.Combine(root, "keep.txt"), "x");
        return root;
    }

    /// <summary>
    /// The args array is wrapped in object[] so Invoke passes it as the entry point's single
    /// string[] argument instead of spreading it.
    /// </summary>
    static void Run(params string[] args) =>
        Assembly.Load("SvnDirCleaner").EntryPoint.Invoke(null, new object[] { args });

    [Fact]
    public void CleansEachFolderNamed()
    {
        string one = Tree(), two = Tree();
        Run(one, two);
        foreach (string root in new[] { one, two })
        {
            Assert.False(Directory.Exists(Path.Combine(root, ".svn")));
            Assert.False(Directory.Exists(Path.Combine(root, "a", ".cvs")));
            // Only exact folder names count, so a name that merely ends in ".svn" is kept.
            Assert.True(Directory.Exists(Path.Combine(root, "my.svn")));
            Assert.True(File.Exists(Path.Combine(root, "keep.txt")));
        }
    }

    [Fact]
    public void CleansCurrentFolderWithoutArguments()
    {
        string root = Tree(), before = Directory.GetCurrentDirectory();
        Directory.SetCurrentDirectory(root);
        // The finally block restores the working directory even if Run throws, so later tests see
        // the original one.
        try { Run(); }
        finally { Directory.SetCurrentDirectory(before); }
        Assert.False(Directory.Exists(Path.Combine(root, ".svn")));
        Assert.True(Directory.Exists(Path.Combine(root, "my.svn")));
    }
}
