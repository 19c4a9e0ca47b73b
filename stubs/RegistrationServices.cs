// Stand-in for RegistrationServices, which Mono leaves unimplemented: writes to Mono's registry.
using System.Collections.Generic;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using Microsoft.Win32;
namespace System.Runtime.InteropServices
{
    internal class RegistrationServices
    {
        public bool RegisterAssembly(Assembly assembly, AssemblyRegistrationFlags flags)
        {
            List<Type> types = ComClasses(assembly);
            foreach (Type type in types)
            {
                // Unlike the .NET class, this stub writes only these InprocServer32 values: no
                // ThreadingModel or RuntimeVersion value and no ProgId keys. It also calls no
                // ComRegisterFunction methods.
                using (RegistryKey key = Registry.ClassesRoot.CreateSubKey(ClsidKey(type) + "\\InprocServer32"))
                {
                    key.SetValue("", "mscoree.dll");
                    key.SetValue("Class", type.FullName);
                    key.SetValue("Assembly", assembly.FullName);
                    if ((flags & AssemblyRegistrationFlags.SetCodeBase) != 0)
                        key.SetValue("CodeBase", assembly.CodeBase);
                }
            }
            return types.Count > 0;
        }

        public bool UnregisterAssembly(Assembly assembly)
        {
            List<Type> types = ComClasses(assembly);
            foreach (Type type in types)
                Registry.ClassesRoot.DeleteSubKeyTree(ClsidKey(type), false);
            return types.Count > 0;
        }

        private static List<Type> ComClasses(Assembly assembly)
        {
            ComVisibleAttribute assemblyVisible = assembly.GetCustomAttribute<ComVisibleAttribute>();
            List<Type> types = new List<Type>();
            foreach (Type type in assembly.GetExportedTypes())
            {
                ComVisibleAttribute visible = type.GetCustomAttribute<ComVisibleAttribute>(false) ?? assemblyVisible;
                if (type.IsClass && !type.IsAbstract && type.GetConstructor(Type.EmptyTypes) != null && (visible == null || visible.Value))
                    types.Add(type);
            }
            return types;
        }

        private static string ClsidKey(Type type)
        {
            Guid clsid = type.GUID;
            if (clsid == Guid.Empty)
                clsid = new Guid(MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(type.AssemblyQualifiedName)));
            return "CLSID\\" + clsid.ToString("B");
        }
    }
}
