/*
 * Compares a file's size in bytes against a given number using one of four relational operators,
 * and reports the outcome through the process exit code. Main hands the arguments to do_work,
 * which checks them in order: argument count, file existence, operator, then number. Any failure
 * goes through print_usage, which prints the reason and usage text and returns -1. Otherwise the
 * result is 1 when the comparison holds and 0 when it does not.
 */
using System;
using System.IO;

namespace File_Size_Test
{
    class FileSizeChecker
    {
        [STAThread]
        static void Main(string[] args)
        {
            // Main returns void, so the result must be passed to the caller through
            // Environment.ExitCode.
            int ret = do_work(args);

            Environment.ExitCode = ret;
        }

        private static int do_work(string[] args)
        {
            string status_text = "";

            if (args.Length != 3)
            {
                status_text = "Invalid number of arguments";
            }
            else
            {
                string file_name = args[0];
                // Existence is checked before the operator, so a missing file is reported even
                // when the operator is also invalid.
                if (File.Exists(file_name) == false)
                {
                    status_text = "File (" + file_name + ") does not exist" + "\n";
                }
                else
                {
                    //Do the real work
                    FileInfo fi = new FileInfo(file_name);
                    Int64 file_length = fi.Length;

                    // Upper-casing makes the operator case-insensitive, while the error message
                    // still echoes the argument as typed.
                    string operation = args[1].ToUpper();
                    // less_than picks the direction and equal adds equality, so the four flag
                    // combinations cover the four operators.
                    bool less_than = true;
                    bool equal = false;
                    if (operation == "-LESS_THAN")
                    {
                        less_than = true;
                        equal = false;
                    }
                    else if (operation == "-LESS_THAN_OR_EQUAL")
                    {
                        less_than = true;
                        equal = true;
                    }
                    else if (operation == "-GREATER_THAN")
                    {
                        less_than = false;
                        equal = false;
                    }
                    else if (operation == "-GREATER_THAN_OR_EQUAL")
                    {
                        less_than = false;
                        equal = true;
                    }
                    else
                    {
                        status_text = "Invalid operation (" + args[1] + ")";
                        return print_usage(status_text);
                    }

                    Int64 comparison_length = -1;
                    try
                    {
                        // Non-numeric text or a value outside the Int64 range throws, and the
                        // catch below reports the exception type.
                        comparison_length = Int64.Parse(args[2]);
                        if (comparison_length < 0)
                        {
                            status_text = "Invalid number for command line argument 3 (" + args[2] + ") - File size must be >= 0 bytes";
                            return print_usage(status_text);
                        }
                    }
                    catch (Exception e)
                    {
                        status_text = "Invalid number for command line argument 3 (" + args[2] + ") - Exception (" + e.GetType().ToString() + ")";
                        return print_usage(status_text);
                    }

                    // Equality is tested first so the strict tests below cover everything else.
                    // With file 100 and size 100, -greater_than_or_equal returns 1 here, while
                    // -greater_than reaches 100 > 100, which is false, and returns 0.
                    if ((equal == true) && (file_length == comparison_length))
                    {
                        return 1;
                    }

                    if (less_than)
                    {
                        if (file_length < comparison_length)
                        {
                            return 1;
                        }
                    }
                    else
                    {
                        if (file_length > comparison_length)
                        {
                            return 1;
                        }
                    }
                    return 0;
                }
            }

            // Only a wrong argument count or a missing file reaches this line, because every other
            // path has already returned.
            return print_usage(status_text);
        }

        private static int print_usage(string status_text)
        {
            Console.WriteLine(status_text);
            Console.WriteLine("Usage:\n" +
                "\tfile_size_test.exe in_file_name -less_than size_in_bytes\n" +
                "\tfile_size_test.exe in_file_name -less_than_or_equal size_in_bytes\n" +
                "\tfile_size_test.exe in_file_name -greater_than size_in_bytes\n" +
                "\tfile_size_test.exe in_file_name -greater_than_or_equal size_in_bytes\n\n\nApplication License: Public domain");
            // -1 separates usage errors from the 0 and 1 comparison results.
            return -1;
        }
    }
}
