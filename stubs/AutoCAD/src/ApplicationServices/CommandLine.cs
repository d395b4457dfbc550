// Part of the stand-in for the AutoCAD .NET API (AutoCAD can't be had here): the command line that the console host and the tests drive (input, output, loaded commands, queued strings).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Autodesk.AutoCAD.Runtime;

namespace Autodesk.AutoCAD.ApplicationServices
{
    public static class CommandLine
    {
        /// <summary>Where command names and the answers to prompts are read from.</summary>
        public static TextReader In { get; set; } = Console.In;

        /// <summary>Where prompts, echoed answers and messages are written.</summary>
        public static TextWriter Out { get; set; } = Console.Out;

        private static readonly Dictionary<string, MethodInfo> Commands = new Dictionary<string, MethodInfo>(StringComparer.OrdinalIgnoreCase);
        private static readonly Dictionary<Tuple<Document, Type>, object> Instances = new Dictionary<Tuple<Document, Type>, object>();
        /// <summary>Lines that answer prompts before the input does: arguments of Editor.Command and queued strings being run.</summary>
        private static readonly LinkedList<string> Pending = new LinkedList<string>();
        private static string Queued = "";
        private static bool AtLineStart = true;
        /// <summary>Set while a command started by Editor.Command runs with CMDECHO 0: its prompts and answers are not shown.</summary>
        internal static bool Quiet;

        /// <summary>Registers the [CommandMethod]s of the assembly and initializes its public IExtensionApplications, as NETLOAD does.</summary>
        public static void Load(Assembly assembly)
        {
            // AutoCAD runs the assembly's module initializer as it loads it, before it looks for commands.
            System.Runtime.CompilerServices.RuntimeHelpers.RunModuleConstructor(assembly.ManifestModule.ModuleHandle);
            Type[] types;
            try { types = assembly.GetTypes(); }
            catch (ReflectionTypeLoadException exception) { types = exception.Types.Where(type => type != null).ToArray(); }
            foreach (var type in types)
            {
                MethodInfo[] methods;
                try { methods = type.GetMethods(BindingFlags.Public | BindingFlags.Static | BindingFlags.Instance | BindingFlags.DeclaredOnly); }
                catch (System.Exception) { continue; }
                foreach (var method in methods)
                {
                    // A method whose signature names a type that can't be loaded here (WPF under Mono) is skipped, as NETLOAD skips what it can't resolve.
                    object[] attributes;
                    try { attributes = method.GetCustomAttributes(typeof(CommandMethodAttribute), false); }
                    catch (System.Exception) { continue; }
                    foreach (var attribute in attributes.Cast<CommandMethodAttribute>())
                        Commands[attribute.GlobalName] = method;
                }
            }
            foreach (var type in types.Where(type => type.IsPublic && !type.IsAbstract && typeof(IExtensionApplication).IsAssignableFrom(type)))
                ((IExtensionApplication)Activator.CreateInstance(type)).Initialize();
            Core.Application.RaiseIdle();
        }

        /// <summary>Names of the loaded commands.</summary>
        public static IEnumerable<string> CommandNames { get { return Commands.Keys; } }

        /// <summary>Runs a typed line: the command of that name (its prompts read the next lines), then what it queued.</summary>
        public static void Execute(string line)
        {
            Pending.AddLast(line);
            while (Pending.Count > 0)
            {
                string name = Pending.First.Value.Trim();
                Pending.RemoveFirst();
                if (name.Length > 0 && name != "*Cancel*")
                {
                    WriteMessage("\nCommand: " + name);
                    Run(name);
                }
                if (Pending.Count == 0 && Queued.Length > 0)
                {
                    // Each line break enters what precedes it.
                    foreach (var queuedLine in (Queued.EndsWith("\n") ? Queued.Substring(0, Queued.Length - 1) : Queued).Split('\n')) Pending.AddLast(queuedLine);
                    Queued = "";
                }
            }
            Core.Application.RaiseIdle();
        }

        /// <summary>Closes the drawings and starts a new one.</summary>
        public static Document NewDrawing()
        {
            return Core.Application.DocumentManager.New();
        }

        internal static void Queue(string text)
        {
            // ESC cancels what runs; between commands there is nothing to cancel.
            Queued += text.Replace("\u001b", "").Replace("\r", "");
        }

        /// <summary>Runs a command with its first answers given, as Editor.Command does (quietly under CMDECHO 0); the answers it leaves unread are dropped.</summary>
        internal static void Run(string name, IEnumerable<string> answers)
        {
            var first = Pending.First;
            foreach (var answer in answers)
                if (first == null) Pending.AddLast(answer); else Pending.AddBefore(first, answer);
            bool quiet = Quiet;
            Quiet = Convert.ToInt32(Core.Application.GetSystemVariable("CMDECHO")) == 0;
            try { Run(name); }
            finally { Quiet = quiet; }
            while (Pending.Count > 0 && Pending.First != first) Pending.RemoveFirst();
        }

        private static void Run(string name)
        {
            name = name.TrimStart('.', '_', '-');
            var document = Core.Application.DocumentManager.MdiActiveDocument;
            MethodInfo method;
            if (!Commands.TryGetValue(name, out method))
            {
                if (BuiltInCommands.Run(name)) return;
                WriteMessage("\nUnknown command \"" + name.ToUpperInvariant() + "\".");
                return;
            }
            document.OnCommandWillStart(name.ToUpperInvariant());
            try
            {
                object target = null;
                if (!method.IsStatic)
                {
                    var key = Tuple.Create(document, method.DeclaringType);
                    if (!Instances.TryGetValue(key, out target)) Instances[key] = target = Activator.CreateInstance(method.DeclaringType);
                }
                method.Invoke(target, null);
                document.OnCommandEnded(name.ToUpperInvariant());
            }
            catch (TargetInvocationException exception)
            {
                WriteMessage("\n" + exception.InnerException + "\n");
                document.OnCommandFailed(name.ToUpperInvariant());
            }
        }

        /// <summary>The next answer: a pending line, else a line of the input; null at the end of the input.</summary>
        internal static string ReadLine()
        {
            if (Pending.Count > 0)
            {
                string line = Pending.First.Value;
                Pending.RemoveFirst();
                return line;
            }
            return In.ReadLine();
        }

        /// <summary>Writes text to the output; a line break at the start of a line that is already empty is not repeated.</summary>
        internal static void WriteMessage(string text)
        {
            if (text.Length == 0) return;
            if (AtLineStart && text[0] == '\n') text = text.Substring(1);
            Out.Write(text.Replace("\n", Environment.NewLine));
            Out.Flush();
            if (text.Length > 0) AtLineStart = text[text.Length - 1] == '\n';
        }
    }
}
