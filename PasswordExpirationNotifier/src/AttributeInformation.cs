/*
 * Describes one column of account data: which directory attributes must be fetched to fill it, its
 * display property name, whether it is custom defined, and an optional attribute type. Each
 * constructor fills a private list of attributes to load, and read-only properties expose the
 * values. There are no setters, so an instance is fixed after construction except through the list
 * that AttributesToLoad returns.
 */
using System.Collections.Generic;

namespace PasswordExpirationNotifier
{
    public class
        AttributeInformation
    {
        /// <summary>
        /// Owned by the instance; the list constructors copy the caller's items into it, so later
        /// changes to the caller's list are not seen here.
        /// </summary>
        private List<string>
                attributesToLoad = new List<string>();
        private string property_Name = string.Empty;
        private bool isCustomDefined;
        private string schemaAttribute = string.Empty;
        private AttributeType attributeType;
        /// <summary>
        /// Returns the live list, not a copy, so a caller that adds or removes items changes what
        /// this instance reports.
        /// </summary>
        public List<string> AttributesToLoad
        {
            get
            {
                return attributesToLoad;
            }
        }
        public string PropertyName
        {
            get
            {
                return property_Name;
            }
        }
        public bool IsCustomdefined
        {
            get
            {
                return isCustomDefined;
            }
        }
        public string SchemaAttribute
        {
            get
            {
                return schemaAttribute;
            }
        }
        public AttributeType AttrType
        {
            get
            {
                return attributeType;
            }
        }
        /// <summary>
        /// Only SchemaAttribute and the load list are set; PropertyName stays empty,
        /// IsCustomdefined false and AttrType its default value.
        /// </summary>
        public
            AttributeInformation
            (
            string equivSchemaAttr
            )
        {
            ElreVan.Utilities.Tracer.LogEntrace( new object[] { equivSchemaAttr } );
            schemaAttribute = equivSchemaAttr;
            // An empty attribute name leaves the load list empty, so the column asks for no
            // directory attribute; any other value becomes the single entry.
            if (equivSchemaAttr != string.Empty)
                attributesToLoad.Add(equivSchemaAttr);
            ElreVan.Utilities.Tracer.LogExit(new object[0]);
        }
        public
                AttributeInformation
                (
                string equivSchemaAttribute,
                string propertyName,
                bool isCustomDefined
                )
        {
            ElreVan.Utilities.Tracer.LogEntrace( new object[] { equivSchemaAttribute , propertyName , isCustomDefined } );
            schemaAttribute = equivSchemaAttribute;
            this.isCustomDefined = isCustomDefined;
            this.property_Name = propertyName;
            if (equivSchemaAttribute != string.Empty)
                attributesToLoad.Add(equivSchemaAttribute);
            ElreVan.Utilities.Tracer.LogExit(new object[0]);
        }
        /// <summary>
        /// For a column built from several attributes: SchemaAttribute stays empty and every given
        /// name is loaded. The trace call reads attributesToLoad.Count first, so a null list throws
        /// before any field is set.
        /// </summary>
        public
               AttributeInformation
               (
               List<string> attributesToLoad,
               string propertyName,
               bool isCustomDefined
               )
        {
            ElreVan.Utilities.Tracer.LogEntrace( new object[] { propertyName , isCustomDefined , attributesToLoad.Count } );
            this.attributesToLoad.AddRange(attributesToLoad);
            this.isCustomDefined = isCustomDefined;
            this.property_Name = propertyName;
            ElreVan.Utilities.Tracer.LogExit(new object[0]);
        }
        /// <summary>
        /// Same as the three-argument form, but also records the attribute type, which the
        /// constructors without attrType leave at its default.
        /// </summary>
        public
        AttributeInformation
        (
        string equivSchemaAttribute,
        string propertyName,
        bool isCustomDefined,
        AttributeType attrType
        )
        {
            ElreVan.Utilities.Tracer.LogEntrace( new object[] { equivSchemaAttribute , propertyName , isCustomDefined } );
            schemaAttribute = equivSchemaAttribute;
            this.isCustomDefined = isCustomDefined;
            this.property_Name = propertyName;
            this.attributeType = attrType;
            if (equivSchemaAttribute != string.Empty)
                attributesToLoad.Add(equivSchemaAttribute);
            ElreVan.Utilities.Tracer.LogExit(new object[0]);
        }
        /// <summary>
        /// List form with an attribute type; as in the other list constructor, SchemaAttribute is
        /// never set and stays empty.
        /// </summary>
        public
               AttributeInformation
               (
               List<string> attributesToLoad,
               string propertyName,
               bool isCustomDefined,
               AttributeType attrType
               )
        {
            ElreVan.Utilities.Tracer.LogEntrace( new object[] { propertyName , isCustomDefined , attributesToLoad.Count } );
            this.attributesToLoad.AddRange(attributesToLoad);
            this.isCustomDefined = isCustomDefined;
            this.property_Name = propertyName;
            this.attributeType = attrType;
            ElreVan.Utilities.Tracer.LogExit(new object[0]);
        }
    }
}
