using System.Runtime.Serialization;
using MileLio.SPE.ElementosFisicos;
using Xunit;
using ZennoZa.Dibujos;

// The AutoCAD stand-in's open document and the registry are shared by the whole process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
[assembly: TestFramework("Tests.Marco", "tests")]

namespace Tests
{
    /// <summary>
    /// Mono marks 001's Capa (a WPF colour field) as unusable the first time a test lays it out, and from then on
    /// every class not yet laid out that holds a Capa field fails too. Each plug-in has a process of its own in the
    /// host, but here all share one, so the pressurized-system classes that the tests build are laid out first.
    /// </summary>
    public class Marco : Xunit.Sdk.XunitTestFramework
    {
        public Marco(Xunit.Abstractions.IMessageSink Sink) : base(Sink)
        {
            foreach (var Tipo in new[] { typeof(Sistema), typeof(DibujosValvulas), typeof(DibujosTuberias) })
                FormatterServices.GetUninitializedObject(Tipo);
        }
    }
}
