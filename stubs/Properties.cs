// The player's and the tests' view into the engine stand-in: lookups that never make blank objects.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Player")]
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Game.Tests")]
