namespace ObveBex.SharedClasses
{
    // Använder en global klass för att kommunicera mellan "main" tråden och "det user input" tråden

    public static class GlobalThreadCommunication
    {
        /// <summary>
        /// Set to true when the Visma login fails or throws.
        /// </summary>
        public static bool HasStopSignal{ get; set; }
        public static bool IsServiceCleaned{ get; set; }
    }
}
