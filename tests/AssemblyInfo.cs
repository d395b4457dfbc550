using Xunit;

// The AutoCAD stand-in's open document and the registry are shared by the whole process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
