using Xunit;

// The instrument tests run forms on their own threads and share static state (LVLanguage's
// Translate event, the boards of the stand-ins): one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
