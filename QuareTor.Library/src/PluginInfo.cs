/*
 * Finds plugin classes by scanning the DLLs in a folder and records each one as an assembly path
 * plus a class name. An instance can be created later by loading that assembly again. FindPlugins
 * is the only way to get these records, since the constructor is private.
 */
using System;
using System.Reflection;
using System.Collections;
using System.IO;

using QuareTor.Resource;

namespace QuareTor.Library
{
    public class PluginInfo
    {
        private string assemblyPath;
        private string className;

        public string AssemblyPath
        {
            get { return this.assemblyPath; }
        }
        public string ClassName
        {
            get { return this.className; }
        }

        private PluginInfo(string path, string cls)
        {
            this.assemblyPath = path;
            this.className = cls;
        }

        public static PluginInfo[] FindPlugins(System.Type pluginType, string pluginPath)
        {
            ArrayList list = new ArrayList();
            string typeName = pluginType.FullName;

            // The folder is the directory part of the path, so a path naming a file scans the
            // folder that holds it.
            string pluginFolder = Path.GetDirectoryName(pluginPath);
            if (!Directory.Exists(pluginFolder))
            {
                throw new ApplicationException(string.Format(MessageResourceAccessor.GetMessage("NotFoundPluginFolder"), pluginFolder));
            }

            string[] dlls = Directory.GetFiles(pluginFolder, "*.dll");
            foreach (string dllPath in dlls)
            {
                try
                {
                    Assembly asm = Assembly.LoadFrom(dllPath);
                    // Only public, concrete classes that implement an interface whose full name
                    // matches pluginType are kept; a DLL that fails to load or to list its types
                    // is skipped without error.
                    foreach (Type type in asm.GetTypes())
                    {
                        if (type.IsClass == true &&
                            type.IsPublic == true &&
                            type.IsAbstract == false &&
                            type.GetInterface(typeName) != null)
                        {
                            list.Add(new PluginInfo(dllPath, type.FullName));
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
            return (PluginInfo[])list.ToArray(typeof(PluginInfo));
        }

        /// <summary>
        /// Returns null when loading or instantiation throws, and also when the class name is not
        /// found in the assembly.
        /// </summary>
        public object CreatePluginObject()
        {
            try
            {
                Assembly asm = Assembly.LoadFrom(AssemblyPath);
                return asm.CreateInstance(ClassName);
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
