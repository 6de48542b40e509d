/*
 * Startup wraps a SupportedRuntime whose Version and Sku are kept as plain strings.
 */
using System;

namespace CommonQILibrary.Models
{
    public class Startup
    {
        public SupportedRuntime SupportedRuntime { get; set; }
    }

    public class SupportedRuntime
    {
        public string Version { get; set; }
        public string Sku { get; set; }
    }
}
