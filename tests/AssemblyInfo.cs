// The engine stand-in's world and the game's statics live for the whole run: one test at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
