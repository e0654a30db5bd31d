// The tests share environment variables and the files beside the programs, so none run at the same time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
