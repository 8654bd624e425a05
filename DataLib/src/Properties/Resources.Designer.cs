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

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Beams
        {
            get
            {
                object obj = ResourceManager.GetObject("Beams", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to '{0}' is not a valid number or expression..
        /// </summary>
        internal static string InvalidExpression
        {
            get
            {
                return ResourceManager.GetString("InvalidExpression", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The field '{0}' is required..
        /// </summary>
        internal static string MessageFieldIsRequired
        {
            get
            {
                return ResourceManager.GetString("MessageFieldIsRequired", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to {1} must be greater than or equal to {0}..
        /// </summary>
        internal static string MsgValueMustBeGreaterOrEqualTo
        {
            get
            {
                return ResourceManager.GetString("MsgValueMustBeGreaterOrEqualTo", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to {1} must be greater than {0}..
        /// </summary>
        internal static string MsgValueMustBeGreaterThan
        {
            get
            {
                return ResourceManager.GetString("MsgValueMustBeGreaterThan", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to {1} must be greater than or equal to {0} and less than or equal to {2}..
        /// </summary>
        internal static string MsgValueMustBeGreaterOrEqualToAndLessOrEqualTo
        {
            get
            {
                return ResourceManager.GetString("MsgValueMustBeGreaterOrEqualToAndLessOrEqualTo", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to {1} must be greater than {0} and less than or equal to {2}..
        /// </summary>
        internal static string MsgValueMustBeGreaterThanAndLessOrEqualTo
        {
            get
            {
                return ResourceManager.GetString("MsgValueMustBeGreaterThanAndLessOrEqualTo", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The values of {0} should increase from row to row..
        /// </summary>
        internal static string MsgValuesShouldIncrease
        {
            get
            {
                return ResourceManager.GetString("MsgValuesShouldIncrease", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The values of {0} should decrease from row to row..
        /// </summary>
        internal static string MsgValuesShouldDecrease
        {
            get
            {
                return ResourceManager.GetString("MsgValuesShouldDecrease", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The values of {0} must be in ascending order..
        /// </summary>
        internal static string ValuesShouldBeAscending
        {
            get
            {
                return ResourceManager.GetString("ValuesShouldBeAscending", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The values of {0} must not increase..
        /// </summary>
        internal static string ValuesShouldBeDescending
        {
            get
            {
                return ResourceManager.GetString("ValuesShouldBeDescending", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to A creep curve with the label '{0}' already exists..
        /// </summary>
        internal static string MsgCreepAlreadyExists
        {
            get
            {
                return ResourceManager.GetString("MsgCreepAlreadyExists", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to A load group with the label '{0}' already exists..
        /// </summary>
        internal static string MsgLoadGroupWithAlreadyExists
        {
            get
            {
                return ResourceManager.GetString("MsgLoadGroupWithAlreadyExists", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to A material with the label '{0}' already exists..
        /// </summary>
        internal static string MsgMaterialWithLabelAlreadyExists
        {
            get
            {
                return ResourceManager.GetString("MsgMaterialWithLabelAlreadyExists", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to An operating mode with the label '{0}' already exists..
        /// </summary>
        internal static string MsgOperatingModeAlreadyExists
        {
            get
            {
                return ResourceManager.GetString("MsgOperatingModeAlreadyExists", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to A section with the label '{0}' already exists..
        /// </summary>
        internal static string MsgSectionWithLabelAlreadyExists
        {
            get
            {
                return ResourceManager.GetString("MsgSectionWithLabelAlreadyExists", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to A standard bend with the label '{0}' already exists..
        /// </summary>
        internal static string MsgStandardBendWithLabelAlreadyExists
        {
            get
            {
                return ResourceManager.GetString("MsgStandardBendWithLabelAlreadyExists", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to No forces or moments are defined for the mode '{0}'..
        /// </summary>
        internal static string MsgNoForcesOrMomentsDefined
        {
            get
            {
                return ResourceManager.GetString("MsgNoForcesOrMomentsDefined", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to No operating mode is defined. Add at least one mode..
        /// </summary>
        internal static string MsgNoOperatingModeDefined
        {
            get
            {
                return ResourceManager.GetString("MsgNoOperatingModeDefined", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to There are no unused operating modes..
        /// </summary>
        internal static string MsgNoUnusedModes
        {
            get
            {
                return ResourceManager.GetString("MsgNoUnusedModes", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The direction is not defined: at least one component must be non-zero..
        /// </summary>
        internal static string MsgDirectionNotDefined
        {
            get
            {
                return ResourceManager.GetString("MsgDirectionNotDefined", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The material is not defined..
        /// </summary>
        internal static string MaterialNotDefined
        {
            get
            {
                return ResourceManager.GetString("MaterialNotDefined", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The load type is not defined. Choose the type first..
        /// </summary>
        internal static string LoadTypeIsNotDefined
        {
            get
            {
                return ResourceManager.GetString("LoadTypeIsNotDefined", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to {0} '{1}' does not exist..
        /// </summary>
        internal static string SomethingWithLabelDoesNotExist
        {
            get
            {
                return ResourceManager.GetString("SomethingWithLabelDoesNotExist", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The table was not found..
        /// </summary>
        internal static string TableNotFound
        {
            get
            {
                return ResourceManager.GetString("TableNotFound", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The table '{0}' was not found in the database..
        /// </summary>
        internal static string TableNotFoundInDatabase
        {
            get
            {
                return ResourceManager.GetString("TableNotFoundInDatabase", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Edit diagram: {0}.
        /// </summary>
        internal static string DiagramEditFormDataName
        {
            get
            {
                return ResourceManager.GetString("DiagramEditFormDataName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to All files (*.*)|*.*.
        /// </summary>
        internal static string FileFilterAllFiles
        {
            get
            {
                return ResourceManager.GetString("FileFilterAllFiles", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Select a File with Records.
        /// </summary>
        internal static string DialogTitleSelectFileWithRecords
        {
            get
            {
                return ResourceManager.GetString("DialogTitleSelectFileWithRecords", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Select an Accelerogram.
        /// </summary>
        internal static string DialogTitleSelectAccelerogram
        {
            get
            {
                return ResourceManager.GetString("DialogTitleSelectAccelerogram", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The file '{0}' was not found..
        /// </summary>
        internal static string MessageFileNotFound
        {
            get
            {
                return ResourceManager.GetString("MessageFileNotFound", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The file '{0}' was not found..
        /// </summary>
        internal static string File_not_found
        {
            get
            {
                return ResourceManager.GetString("File_not_found", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to General.
        /// </summary>
        internal static string ValveTypeGeneral
        {
            get
            {
                return ResourceManager.GetString("ValveTypeGeneral", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Left half.
        /// </summary>
        internal static string ValveTypeLeftHalf
        {
            get
            {
                return ResourceManager.GetString("ValveTypeLeftHalf", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Right half.
        /// </summary>
        internal static string ValveTypeRightHalf
        {
            get
            {
                return ResourceManager.GetString("ValveTypeRightHalf", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Angular.
        /// </summary>
        internal static string ValveTypeAngular
        {
            get
            {
                return ResourceManager.GetString("ValveTypeAngular", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to With offset.
        /// </summary>
        internal static string ValveTypeWithOffset
        {
            get
            {
                return ResourceManager.GetString("ValveTypeWithOffset", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to 3-way.
        /// </summary>
        internal static string ValveType3Way
        {
            get
            {
                return ResourceManager.GetString("ValveType3Way", resourceCulture);
            }
        }
    }
}
