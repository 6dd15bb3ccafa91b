namespace QuateRen.PelraNex.Mobile.PassengerApp.Resources {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    ///   Callers read the keys through TranslationManager, so it holds only the ResourceManager.
    /// </summary>
    internal class PassengerAppTranslationResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("QuateRen.PelraNex.Mobile.PassengerApp.Resources.PassengerAppTranslationResources", typeof(PassengerAppTranslationResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
    }
}
