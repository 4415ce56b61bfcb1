/*
 * Tests a command-line program that compares a file's size with a number, by running its entry
 * point in-process and reading the exit code and console output. xUnit makes a new instance for
 * each test, so every test gets its own 10-byte temp file, created in the constructor and deleted
 * in Dispose. The run helper puts the console and exit code back after each call, so one call's
 * result can't leak into the next.
 */
using System;
using System.IO;
using System.Reflection;
using Xunit;

namespace File_Size_Test.Tests
{
    public class FileSizeCheckerTests : IDisposable
    {
        // A 10 byte file that each test compares against.
        private readonly string file_name = Path.GetTempFileName();

        public FileSizeCheckerTests()
        {
            File.WriteAllBytes(file_name, new byte[10]);
        }

        public void Dispose()
        {
            File.Delete(file_name);
        }

        // Runs the program's own Main and returns its exit code and what it printed.
        private static (int, string) run(params string[] args)
        {
            TextWriter old_out = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            try
            {
                // The arguments array is wrapped in an object array because Main takes a single
                // string array parameter.
                Assembly.Load("file_size_test").EntryPoint.Invoke(null, new object[] { args });
                return (Environment.ExitCode, output.ToString());
            }
            finally
            {
                Console.SetOut(old_out);
                // Environment.ExitCode is shared by the whole process, so without this reset a run
                // whose Main never sets it would report the previous run's code.
                Environment.ExitCode = 0;
            }
        }

        [Fact]
        public void Comparison_answers_through_the_exit_code()
        {
            // An exit code of 1 means the comparison held and 0 means it failed: 10 < 11 gives 1,
            // but 10 > 10 gives 0.
            Assert.Equal(1, run(file_name, "-less_than", "11").Item1);
            Assert.Equal(1, run(file_name, "-greater_than", "9").Item1);
            Assert.Equal(0, run(file_name, "-greater_than", "10").Item1);
            Assert.Equal(1, run(file_name, "-greater_than_or_equal", "10").Item1);
            // Mixed-case operation names must still be accepted; 10 <= 9 is false, so the expected
            // code is 0 rather than -1.
            Assert.Equal(0, run(file_name, "-Less_Than_Or_Equal", "9").Item1);
        }

        [Fact]
        public void Usage_errors_print_the_reason_and_usage_and_return_minus_one()
        {
            string missing = file_name + ".missing";
            string[][] cases =
            {
                new[] { file_name, "-less_than" },
                new[] { missing, "-less_than", "10" },
                new[] { file_name, "-equal", "10" },
                new[] { file_name, "-less_than", "ten" },
                new[] { file_name, "-less_than", "-1" },
            };
            string[] reasons =
            {
                "Invalid number of arguments",
                "File (" + missing + ") does not exist",
                "Invalid operation (-equal)",
                "Exception (System.FormatException)",
                "File size must be >= 0 bytes",
            };
            // Each case is checked against the reason at the same index, so the two arrays must
            // stay in step.
            for (int i = 0; i < cases.Length; i++)
            {
                (int ret, string output) = run(cases[i]);
                Assert.Equal(-1, ret);
                Assert.Contains(reasons[i], output);
                Assert.Contains("Usage:", output);
            }
        }
    }
}
