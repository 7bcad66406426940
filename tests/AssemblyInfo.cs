using Xunit;

// The tests share Program's stations and the registry that Settings reads, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
