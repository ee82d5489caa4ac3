// The parts keep process-wide state (service locators, settings, current directory): test classes run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
