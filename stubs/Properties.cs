// The player's view into the engine stand-in: lookups that never make blank objects.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Player")]
