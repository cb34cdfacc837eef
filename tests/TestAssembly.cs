// The app, its messenger and MAUI's current application are one per process: test classes run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
