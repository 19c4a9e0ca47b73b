/*
 * Registers or unregisters a .NET assembly for COM from a path given on the command line, printing
 * whether it worked. One argument registers the file with its code base recorded; a path followed
 * by "-u" unregisters it. Load and registration errors are caught and reported as a plain failure.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
namespace RegisterDotNetDll
{
    public class Program
    {
        /// <summary>
        /// The argument count picks the mode, and any count other than one or two prints nothing.
        /// </summary>
        public static void Main(string[] args)
        {
            // code to register .Net Assembly
            if (args.Length == 1 )
            {
                if (args[0] != null && File.Exists(args[0]))
                {
                    Console.WriteLine("path" + args[0]);
                    bool res = false;
                    try
                    {
                        // LoadFile needs an absolute path, so a relative argument is resolved
                        // against the current directory first.
                        Assembly assembly = Assembly.LoadFile(Path.GetFullPath(args[0]));
                        RegistrationServices regAsm = new RegistrationServices();
                        // SetCodeBase stores the file location in the registry, so COM clients can
                        // find an assembly that is not in the GAC.
                        res = regAsm.RegisterAssembly(assembly, AssemblyRegistrationFlags.SetCodeBase);
                    }
                    catch { }
                    // res stays false when loading or registering threw, because the empty catch
                    // discards the exception, so both cases print the same message.
                    if (res)
                    {
                        Console.WriteLine(".Net Dll Sucessfully Registered");
                    }
                    else
                    {
                        Console.WriteLine(".Net Dll not Registered");
                    }
                }
                else {
                    Console.WriteLine(".Net Dll path was incorrect");
                }
            }

            //Code to Unregister Dot Net Assembly 
            if (args.Length == 2)
            {
                // The path must come first: "-u x.dll" fails the File.Exists check on "-u" and is
                // reported as a wrong path.
                if (args[0] != null && args[1] != null && File.Exists(args[0]) && args[1] == "-u")
                {
                    bool res = false;
                    try
                    {
                        Assembly assembly = Assembly.LoadFile(Path.GetFullPath(args[0]));
                        RegistrationServices regAsm = new RegistrationServices();
                        res = regAsm.UnregisterAssembly(assembly);
                    }
                    catch { }
                    if (res)
                    {
                        Console.WriteLine(".Net Dll Sucessfully Unrgistered");
                    }
                    else
                    {
                        Console.WriteLine(".Net Dll not Unregistered");
                    }
                }
                else
                {
                    Console.WriteLine(".Net Dll Path was incorrect");
                }

            }
        }
    }
}
