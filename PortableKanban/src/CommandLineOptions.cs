/*
 * Declares the command-line switches read by the CommandLine library: update, cleanup and id share
 * one mutually exclusive set, so giving more than one is a parse error.
 */
using CommandLine;

namespace PortableKanban
{
    class CommandLineOptions
    {
        [Option('u', "update", DefaultValue = false, MutuallyExclusiveSet = "001", Required = false)]
        public bool Update { get; set; }

        [Option('c', "cleanup", DefaultValue = false, MutuallyExclusiveSet = "001", Required = false)]
        public bool Cleanup { get; set; }

        [Option("id", DefaultValue = "", MutuallyExclusiveSet = "001", Required = false)]
        public string Id { get; set; }
    }
}
