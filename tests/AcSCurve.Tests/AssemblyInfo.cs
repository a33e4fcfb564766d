using Xunit;

// Die Tests teilen sich Console.In und das aktive Dokument des Hosts: nacheinander ausführen.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
