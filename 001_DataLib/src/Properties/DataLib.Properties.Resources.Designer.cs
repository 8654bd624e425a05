namespace DataLib.Properties
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0"), System.Diagnostics.DebuggerNonUserCodeAttribute(), System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources
    {
        private static System.Resources.ResourceManager resourceMan;

        private static System.Globalization.CultureInfo resourceCulture;

        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources()
        {
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    System.Resources.ResourceManager temp = new System.Resources.ResourceManager("DataLib.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to _ID.
        /// </summary>
        internal static string _ID
        {
            get
            {
                return ResourceManager.GetString("_ID", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Clear All Filters.
        /// </summary>
        internal static string ClearAllFilters
        {
            get
            {
                return ResourceManager.GetString("ClearAllFilters", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Cancel.
        /// </summary>
        internal static string Control_Cancel
        {
            get
            {
                return ResourceManager.GetString("Control.Cancel", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to OK.
        /// </summary>
        internal static string Control_OK
        {
            get
            {
                return ResourceManager.GetString("Control.OK", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Between.
        /// </summary>
        internal static string Encompass
        {
            get
            {
                return ResourceManager.GetString("Encompass", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Filter..
        /// </summary>
        internal static string Filter_
        {
            get
            {
                return ResourceManager.GetString("Filter.", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Sort A to Z.
        /// </summary>
        internal static string SortAZ
        {
            get
            {
                return ResourceManager.GetString("SortAZ", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Sort Z to A.
        /// </summary>
        internal static string SortZA
        {
            get
            {
                return ResourceManager.GetString("SortZA", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to While.
        /// </summary>
        internal static string Discern
        {
            get
            {
                return ResourceManager.GetString("Discern", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The string you have input is invalid. Please enter a valid value..
        /// </summary>
        internal static string PromptEnterAValidValue
        {
            get
            {
                return ResourceManager.GetString("PromptEnterAValidValue", resourceCulture);
            }
        }
    }
}
