/*
 * Pairs a mapping string with a flag saying whether it is custom defined; both are fixed at
 * construction and only readable afterwards.
 */
namespace PasswordExpirationNotifier
{
    using System;
    using ElreVan.Utilities;

    public class MappingInformation
    {
        private String mapping = string.Empty;
        private Boolean isCustomDefined;

        /// <summary>
        /// The only place either field is assigned, since both properties lack setters.
        /// </summary>
        public MappingInformation(String mapping, bool isCustomdefined)
        {
            Tracer.LogEntrace(mapping, isCustomdefined);
            this.mapping = mapping;
            this.isCustomDefined = isCustomdefined;
            Tracer.LogExit();
        }

        public String Mapping
        {
            get
            {
                return mapping;
            }
        }
        public Boolean IsCustomdefined
        {
            get
            {
                return isCustomDefined;
            }
        }
    }
}
