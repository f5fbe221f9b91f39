// The start (player/) reads the stand-ins' state for its screen dump.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Player")]
