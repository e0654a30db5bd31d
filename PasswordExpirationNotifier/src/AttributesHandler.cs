/*
 * Keeps two lazily built caches shared by the whole process: the lowercased attribute names of a
 * directory schema class, read through ADSI, and a fixed table that maps readable column names to
 * AttributeInformation. Every other method reads these caches. Some turn a selection of readable
 * columns into the schema names to request from the directory, and the request always gets a fixed
 * group of names added to it. Others compare a selection against the caches to list the readable
 * columns or schema names that are not yet shown. A reverse map from schema name to readable name
 * is built from the table on first use. The selected columns come from UserAttributesSetting, and
 * when none are stored the whole table is used as the selection.
 */
using System;
using System.Collections.Generic;
using System.DirectoryServices;
using System.Linq;


namespace PasswordExpirationNotifier
{
    /// <summary>
    /// Only static members, so all callers share the same cached lists and dictionaries; the first
    /// call to any of them pays the cost of building the caches.
    /// </summary>
    public class AttributesHandler
    {


        /// <summary>
        /// Gets the list of attribute names from the schema
        /// </summary>
        /// <returns>list of attribute names</returns>
        public static List<string> GetSchemaAttributes()
        {
            ElreVan.Utilities.Tracer.LogEntrace();
            // Copies the cached schema list into a new list, so callers such as ShowSchema and
            // ShowSchemaPlusFormat can remove entries from their copy without shrinking the cache.
            List<string> SchemaAttributeList = new List<string>();
            SchemaAttributeList.AddRange(UsersSchemaAttributes);
            ElreVan.Utilities.Tracer.LogExit(SchemaAttributeList.Count);
            return SchemaAttributeList;
        }

        /// <summary>
        /// Null until UsersSchemaAttributes first runs; after that it holds every mandatory and
        /// optional property name of the bound schema class, in lowercase.
        /// </summary>
        private static List<string> usersSchemaAttributes = null;
        /// <summary>
        /// Gets the list of attribute names from the schema
        /// </summary>
        /// <returns>list of attribute names</returns>
        public static List<string> UsersSchemaAttributes
        {
            get
            {
                // Built once. Later reads return the same list object, so any caller that changes
                // the returned list changes it for everyone.
                if (usersSchemaAttributes == null)
                {
                    // The path passed here must bind to a schema class object. Otherwise the cast
                    // of NativeObject to IADsClass on the next line throws InvalidCastException
                    // before the cache field is set, so the next read tries again.
                    using (DirectoryEntry dse = new DirectoryEntry(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(280)))
                    {
                        // NativeObject exposes the underlying ADSI COM object. Its
                        // MandatoryProperties and OptionalProperties give the attribute names that
                        // the class requires and allows.
                        ActiveDs.IADsClass schemaClass = (ActiveDs.IADsClass)dse.NativeObject;
                        usersSchemaAttributes = new List<string>();
                        // Names are lowercased as they are added. List.Contains compares
                        // case-sensitively, so later lookups only match lowercase strings.
                        foreach (object mandatoryProperty in (object[])schemaClass.MandatoryProperties)
                        {
                            usersSchemaAttributes.Add(mandatoryProperty.ToString().ToLower());
                        }
                        // Optional names are appended after the mandatory ones. A name that appears
                        // in both arrays would be listed twice.
                        foreach (object optionalProperty in (object[])schemaClass.OptionalProperties)
                        {
                            usersSchemaAttributes.Add(optionalProperty.ToString().ToLower());
                        }
                    }
                    // Each of these four checks tests the list for one looked-up name and then
                    // removes a looked-up name, so the names removed never show up as schema
                    // columns. List.Remove takes out only the first match.
                    if (usersSchemaAttributes.Contains(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(320)))
                        usersSchemaAttributes.Remove(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(346));
                    if (usersSchemaAttributes.Contains(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(372)))
                        usersSchemaAttributes.Remove(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(434));
                    if (usersSchemaAttributes.Contains(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(496)))
                        usersSchemaAttributes.Remove(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(550));
                    if (usersSchemaAttributes.Contains(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(604)))
                        usersSchemaAttributes.Remove(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(636));
                }
                // Returns the cached instance, not a copy.
                return usersSchemaAttributes;
            }
        }
        /// <summary>
        /// Null until UserAttrWithInfo first runs. After that it maps each readable column name to
        /// its AttributeInformation.
        /// </summary>
        private static Dictionary<string, AttributeInformation> userAttrWithInfo = null;
        /// <summary>
        /// Null until UserAttrMapWithInfo first runs. It holds the reverse lookup derived from
        /// userAttrWithInfo.
        /// </summary>
        private static Dictionary<string, MappingInformation> userAttrMapWithInfo = null;
        /// <summary>
        /// This method returns a dictionary of attributes with their respective
        /// infomational data.
        /// </summary>
        /// <returns>Dictionary</returns>
        public static Dictionary<string, AttributeInformation> AttributesWithInformation()
        {
            ElreVan.Utilities.Tracer.LogEntrace();
            // The caller receives the shared cached dictionary itself, so adding or removing
            // entries here would change the table for every later call.
            Dictionary<string, AttributeInformation> attributeCollection = UserAttrWithInfo;
            ElreVan.Utilities.Tracer.LogExit(attributeCollection.Count);
            return attributeCollection;
        }
        /// <summary>
        /// The fixed table that drives all column mapping. Its keys are the readable names used as
        /// selections and headers.
        /// </summary>
        public static Dictionary<string, AttributeInformation> UserAttrWithInfo
        {
            get
            {
                // Filled once. Dictionary.Add throws ArgumentException on a repeated key, so any
                // new entry needs a key not used above.
                if (AttributesHandler.userAttrWithInfo == null)
                {
                    AttributesHandler.userAttrWithInfo = new Dictionary<string, AttributeInformation>();
                    // Entries built with a single string are the plain form.
                    // SelectedAttToAttWithInfo also uses this form for any selected name missing
                    // from the table.
                    userAttrWithInfo.Add(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(668), new AttributeInformation(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(692)));
                    userAttrWithInfo.Add(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(714), new AttributeInformation(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(734)));
                    userAttrWithInfo.Add(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(754), new AttributeInformation(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(776)));
                    userAttrWithInfo.Add(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(784), new AttributeInformation(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(806)));
                    userAttrWithInfo.Add(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(818), 
new AttributeInformation(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(846)));
                    userAttrWithInfo.Add(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(872), 
new AttributeInformation(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(898)));
                    userAttrWithInfo.Add(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(924), 
new AttributeInformation(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(940)));
                    userAttrWithInfo.Add(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(996), 
new AttributeInformation(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(1032)));
                    userAttrWithInfo.Add(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(1066), 
new AttributeInformation(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(1086)));
                    userAttrWithInfo.Add(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(1112), new AttributeInformation(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(1128)));
                    userAttrWithInfo.Add(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(1158), new AttributeInformation(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(1172)));
                    userAttrWithInfo.Add(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(1202), new AttributeInformation(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(1214)));
                    userAttrWithInfo.Add(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(1220), new AttributeInformation(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(1234)));
                    userAttrWithInfo.Add(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(1242), new AttributeInformation(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(1266)));
                    userAttrWithInfo.Add(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(1290), new AttributeInformation(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(1308)));
                    userAttrWithInfo.Add(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(1316), new AttributeInformation(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(1350)));
                    userAttrWithInfo.Add(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(1388), new AttributeInformation(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(1414)));
                    userAttrWithInfo.Add(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(1438), new AttributeInformation(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(1458)));
                    userAttrWithInfo.Add(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(1494), new AttributeInformation(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(1522)));
                    userAttrWithInfo.Add(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(1548), new AttributeInformation(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(1576)));
                    userAttrWithInfo.Add(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(1600), new AttributeInformation(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(1612)));
                    userAttrWithInfo.Add(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(1634), new AttributeInformation(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(1648)));
                    userAttrWithInfo.Add(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(1662), new AttributeInformation(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(1678)));
                    userAttrWithInfo.Add(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(1694), new AttributeInformation(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(1714)));
                    userAttrWithInfo.Add(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(1732), new AttributeInformation(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(1742)));
                    userAttrWithInfo.Add(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(1794), new AttributeInformation(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(1808)));
                    userAttrWithInfo.Add(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(1820), new AttributeInformation(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(1834)));
                    userAttrWithInfo.Add(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(1848), new AttributeInformation(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(1872)));
                    userAttrWithInfo.Add(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(1896), new AttributeInformation(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(1914)));
                    userAttrWithInfo.Add(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(1932), new AttributeInformation(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(1954)));
                    userAttrWithInfo.Add(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(1974), new AttributeInformation(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(2026)));
                    userAttrWithInfo.Add(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(2060), new AttributeInformation(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(2096)));
                    userAttrWithInfo.Add(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(2140), new AttributeInformation(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(2170)));
                    userAttrWithInfo.Add(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(2212), new AttributeInformation(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(2252)));
                    userAttrWithInfo.Add(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(2300), new AttributeInformation(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(2356)));
                    userAttrWithInfo.Add(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(2406), new AttributeInformation(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(2436)));
                    userAttrWithInfo.Add(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(2478), new AttributeInformation(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(2514)));
                    // These entries pass string.Empty as their first argument plus a flag.
                    // Wherever an empty string reaches AttributesToLoad, GetEquivSchemaAttrToLoad
                    // and GetAttributesToLoad skip it, so it adds no name to the directory
                    // request.
                    userAttrWithInfo.Add(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(2546),
                            new AttributeInformation(string.Empty, TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(2574), true));
                    userAttrWithInfo.Add(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(2600),
                            new AttributeInformation(string.Empty, TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(2670), true));
                    userAttrWithInfo.Add(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(2732),
                            new AttributeInformation(string.Empty, TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(2792), true));
                    // The four-argument form also tags the entry with an AttributeType, here
                    // DateTime, which records how the value is typed.
                    userAttrWithInfo.Add(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(2846),
                            new AttributeInformation(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(2888), TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(2920), true, AttributeType.DateTime));
                    userAttrWithInfo.Add(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(2958),
                            new AttributeInformation(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(2976), TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(3016), true));
                    userAttrWithInfo.Add(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(3034),
                            new AttributeInformation(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(3110), TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(3150), true));
                    userAttrWithInfo.Add(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(3220),
                            new AttributeInformation(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(3264), TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(3304), true));
                    userAttrWithInfo.Add(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(3346),
                            new AttributeInformation(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(3394), TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(3434), true));
                    userAttrWithInfo.Add(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(3478),
                            new AttributeInformation(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(3524), TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(3564), true));
                    userAttrWithInfo.Add(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(3606),
                            new AttributeInformation(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(3658), TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(3698), true));
                    userAttrWithInfo.Add(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(3746),
                            new AttributeInformation(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(3804), TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(3844), true));
                    userAttrWithInfo.Add(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(3896),
                            new AttributeInformation(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(3950), TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(3984), true, AttributeType.DateTime));
                    userAttrWithInfo.Add(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(4032),
                            new AttributeInformation(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(4076), TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(4102), true, AttributeType.DateTime));
                    // Same form, tagged AttributeType.Integer instead of DateTime.
                    userAttrWithInfo.Add(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(4142),
                            new AttributeInformation(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(4176), TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(4202), true, AttributeType.Integer));
                    userAttrWithInfo.Add(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(4232),
                            new AttributeInformation(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(4282), TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(4314), true));
                    userAttrWithInfo.Add(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(4364),
                            new AttributeInformation(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(4402), TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(4426), true, AttributeType.DateTime));
                    userAttrWithInfo.Add(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(4460),
                            new AttributeInformation(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(4496), TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(4534), true, AttributeType.Integer));
                    userAttrWithInfo.Add(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(4566),
                            new AttributeInformation(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(4600), TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(4626), true, AttributeType.DateTime));
                    userAttrWithInfo.Add(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(4658),
                            new AttributeInformation(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(4678), TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(4690), true));
                    // The list form gives one readable column several strings.
                    // GetEquivSchemaAttrToLoad walks AttributesToLoad, so one such column can add
                    // several names to the directory request.
                    userAttrWithInfo.Add(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(4708),
                            new AttributeInformation(new List<string>
                            {TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(4752), TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(4776), TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(4816)}, TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(4854), true, AttributeType.DateTime));
                    userAttrWithInfo.Add(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(4894),
                            new AttributeInformation(new List<string>
                            {TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(4928), TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(4946)}, TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(4958), true));
                    userAttrWithInfo.Add(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(4988),
                            new AttributeInformation(new List<string>
                            {TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(5006), TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(5024)}, TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(5036), true));
                }
                // Returns the cached table. Later edits to it are visible to every method in this
                // class, including the reverse map if that has not been built yet.
                return AttributesHandler.userAttrWithInfo;
            }
        }

        /// <summary>
        /// Gets A list of default userAttributes 
        /// </summary>
        /// <returns></returns>
        public static List<string> Defaultattributes()
        {
            ElreVan.Utilities.Tracer.LogEntrace();
            // A new list is built on every call, so a caller may change it freely. It holds ten
            // fixed looked-up names.
            List<string> attributes = new List<string>();
            attributes.Add(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(5054));
            attributes.Add(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(5066));
            attributes.Add(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(5102));
            attributes.Add(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(5138));
            attributes.Add(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(5182));
            attributes.Add(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(5220));
            attributes.Add(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(5240));
            attributes.Add(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(5274));
            attributes.Add(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(5324));
            attributes.Add(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(5342));
            // The whole list is passed to the exit trace rather than just its count.
            ElreVan.Utilities.Tracer.LogExit(attributes);
            return attributes;
        }
        /// <summary>
        /// Gets A list of default Schemaattributes 
        /// </summary>
        /// <returns></returns>
        public static List<string> GetDefaultSchemaAttributes()
        {
            ElreVan.Utilities.Tracer.LogEntrace();
            // Also rebuilt on each call: eleven fixed looked-up names, kept apart from the list
            // returned by Defaultattributes.
            List<string> attributes = new List<string>();
            attributes.Add(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(5376));
            attributes.Add(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(5414));
            attributes.Add(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(5440));
            attributes.Add(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(5480));
            attributes.Add(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(5504));
            attributes.Add(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(5522));
            attributes.Add(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(5534));
            attributes.Add(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(5556));
            attributes.Add(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(5564));
            attributes.Add(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(5576));
            attributes.Add(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(5608));
            ElreVan.Utilities.Tracer.LogExit(attributes);
            return attributes;
        }

        /// <summary>
        /// This method returns a formatted Dictionary of user readable attributes 
        /// from the given string list of selectedAttributes
        /// </summary>
        /// <param name="selectedAttributes">List of selected user readable attributes</param>
        /// <returns>Dictionary</returns>
        public static Dictionary<string, AttributeInformation> SelectedAttToAttWithInfo(List<string> selectedAttributes)
        {
            // A null argument throws NullReferenceException here, before any work is done.
            ElreVan.Utilities.Tracer.LogEntrace(selectedAttributes.Count);
            Dictionary<string, AttributeInformation> attributesToLoad = new Dictionary<string, AttributeInformation>();
            // Every match below shares the cached AttributeInformation object itself, so changing
            // an entry in the result also changes the table.
            Dictionary<string, AttributeInformation> attributeCollection = AttributesWithInformation();
            // Keeps the order of the first occurrence of each name. Example: with selection
            // ["A","x","A"], where "A" is a table key and "x" is not, the result is {"A": table
            // entry, "x": new AttributeInformation("x")}; the second "A" is skipped.
            foreach (string att in selectedAttributes)
            {
                // The duplicate check is needed because Dictionary.Add would throw on a repeated
                // key.
                if (!attributesToLoad.Keys.Contains(att))
                {
                    // Names missing from the table are not rejected: they get a plain
                    // AttributeInformation built from the name itself, so raw schema names chosen
                    // as columns still load.
                    if (attributeCollection.Keys.Contains(att))
                        attributesToLoad.Add(att, attributeCollection[att]);
                    else attributesToLoad.Add(att, new AttributeInformation(att));
                }
            }
            ElreVan.Utilities.Tracer.LogExit(attributesToLoad.Count);
            return attributesToLoad;
        }

        /// <summary>
        /// This method takes in the raw-string containing all required attributes to 
        /// fetch from AD and generates a list of user readable attributes
        /// </summary>
        /// <param name="input">Raw string of attributes to fetch from AD</param>
        /// <returns>List of attributes</returns>
        private static List<string> GetEquivSchemaAttrToLoad(List<string> input)
        {
            // A null input list throws NullReferenceException on the Count read.
            ElreVan.Utilities.Tracer.LogEntrace(input.Count);
            // Duplicates are not removed here. Two selected columns that expand to the same name
            // add it twice.
            List<string> attributesToLoad = new List<string>();
            Dictionary<string, AttributeInformation> userAttributes = AttributesWithInformation();
            // Example: input ["K","z"], where K is a table key whose AttributesToLoad is ["p", "",
            // "q"] and z is not a key. The output is ["p","q","z"]: the empty string is skipped
            // and z passes through unchanged.
            foreach (string att in input)
            {
                if (userAttributes.Keys.Contains(att))
                {
                    foreach (string loadName in userAttributes[att].AttributesToLoad)
                    {
                        // Empty strings are skipped so that entries without a load name add
                        // nothing to the directory request.
                        if (loadName != string.Empty)
                            attributesToLoad.Add(loadName);
                    }
                }
                else
                {
                    // A name that is not a readable key is taken to already be a schema name and
                    // is requested as it stands.
                    attributesToLoad.Add(att);
                }
            }
            ElreVan.Utilities.Tracer.LogExit(attributesToLoad.Count);
            return attributesToLoad;
        }
        /// <summary>
        /// This method returns a list of attributes to load from AD by converting
        /// user readable attributes (selected columns) to valid AD attributes
        /// </summary>
        /// <returns>List of attributes</returns>
        public static List<string> GetAttributesToLoad()
        {
            // The result is the full list of names to request from the directory for the chosen
            // columns.
            ElreVan.Utilities.Tracer.LogEntrace();
            List<string> attributes = new List<string>();
            // Reads the stored column choice fresh on each call, so later changes to the setting
            // take effect on the next query.
            var attribList = UserAttributesSetting.GetSelectedColumns().ToList();
            // With no stored choice, every table entry counts as selected. Each non-empty load
            // name is added in table order, and names shared by several entries are not merged.
            if (attribList.Count == 0)
            {
                foreach (var att in AttributesWithInformation())
                {
                    foreach (var loadName in att.Value.AttributesToLoad)
                    {
                        if (loadName != string.Empty)
                            attributes.Add(loadName);
                    }
                }
            }
            else attributes.AddRange(GetEquivSchemaAttrToLoad(attribList));
            // These eight checks run after both branches, so they apply to the default set and to
            // a chosen set alike. Each appends a looked-up name only when the tested name is
            // missing from the list.
            if (!attributes.Contains(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(5640)))
                attributes.Add(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(5672));
            if (!attributes.Contains(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(5704)))
                attributes.Add(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(5716));
            if (!attributes.Contains(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(5728)))
                attributes.Add(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(5754));
            if (!attributes.Contains(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(5780)))
                attributes.Add(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(5818));
            if (!attributes.Contains(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(5856)))
                attributes.Add(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(5878));
            if (!attributes.Contains(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(5900)))
                attributes.Add(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(5924));
            if (!attributes.Contains(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(5948)))
                attributes.Add(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(5988));
            if (!attributes.Contains(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(6028)))
                attributes.Add(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(6066));
            // Only the count is traced. Callers get the list with the fixed names at its end.
            ElreVan.Utilities.Tracer.LogExit(attributes.Count);
            return attributes;
        }

        /// <summary>
        /// Returns a formatted dictionary containing userreadable and valid attributes used in 
        /// application
        /// </summary>
        /// <returns>Dictionary</returns>
        public static Dictionary<string, AttributeInformation> GetAttributesReadInfo()
        {
            ElreVan.Utilities.Tracer.LogEntrace();
            List<string> attributes = UserAttributesSetting.GetSelectedColumns().ToList();
            // An empty stored selection is treated as "show everything".
            if (attributes.Count == 0)
            {
                // Falls back to every readable key in the table, in the table's enumeration order.
                attributes = AttributesWithInformation().Keys.ToList();
                // The fallback list is handed to SaveSelectedColumns before it is resolved, so the
                // stored choice is no longer empty for later calls.
                UserAttributesSetting.SaveSelectedColumns(attributes);
            }
            // When the fallback is used, every name is a table key, so each maps to its cached
            // entry and none to a plain placeholder.
            var userAttributes = SelectedAttToAttWithInfo(attributes);
            ElreVan.Utilities.Tracer.LogExit(attributes);
            return userAttributes;
        }

        /// <summary>
        /// This method returns list of schema attributes which are not dispalyed 
        /// for future use in the main form.
        /// </summary>
        /// <returns>Dictionary</returns>
        public static List<string> ShowRemainSchema(List<string> selectedColumns)
        {
            // Returns schema names, not readable names. A null list throws here.
            ElreVan.Utilities.Tracer.LogEntrace(selectedColumns.Count);
            List<string> remainSchemaAttributes = new List<string>();
            Dictionary<string, AttributeInformation> userAttributes = AttributesWithInformation();
            // A non-custom entry counts as shown if either its readable key or its schema name is
            // selected. Example: entry K with schema name s; selection ["s"] or ["K"] leaves it
            // out, while an empty selection adds "s".
            foreach (var att in userAttributes)
            {
                // Custom-defined entries are never returned, since they are listed by readable key
                // only.
                if (!att.Value.IsCustomdefined)
                    if (!selectedColumns.Contains(att.Key) && !selectedColumns.Contains(att.Value.SchemaAttribute))
                        remainSchemaAttributes.Add(att.Value.SchemaAttribute);
            }
            // Schema names that no table entry covers are never returned by this method;
            // ShowSchema lists those.
            ElreVan.Utilities.Tracer.LogExit(remainSchemaAttributes.Count);
            return remainSchemaAttributes;
        }

        /// <summary>
        /// This method returns a list of attribute names with format information.
        /// Format information tells what data type is associated with the name.
        /// </summary>
        /// <param name="selectedColumns">list of user readable attributes</param>
        /// <returns>List of strings</returns>
        public static List<string> ShowSchemaPlusFormat(List<string> selectedColumns)
        {
            ElreVan.Utilities.Tracer.LogEntrace(selectedColumns.Count);
            // Builds the list of column headers still available: schema names, with readable keys
            // put in place of the mapped ones.
            List<string> showOnHeader = new List<string>();
            // Starts from a copy, so the removals below leave the schema cache untouched.
            showOnHeader.AddRange(GetSchemaAttributes());
            Dictionary<string, AttributeInformation> userAttributes = AttributesWithInformation();
            // Example: schema names [a,b,c], non-custom entry K mapped to b, custom entry C. This
            // loop gives [a,c,K,C]; a selection of ["K"] then leaves [a,c,C].
            foreach (var att in userAttributes)
            {
                if (!att.Value.IsCustomdefined)
                {
                    // Schema names are stored in lowercase, so a SchemaAttribute that differs in
                    // case is not found and its readable key is not added.
                    if (showOnHeader.Contains(att.Value.SchemaAttribute))
                    {
                        // add user readable value in stead of schema atttribute
                        showOnHeader.Remove(att.Value.SchemaAttribute);
                        // The readable key is appended at the end rather than put in the removed
                        // name's place, so renamed columns follow the plain schema names.
                        showOnHeader.Add(att.Key);
                    }
                }
                else
                    if (att.Value.IsCustomdefined)
                        showOnHeader.Add(att.Key);

            }
            // Removes the selected columns by their readable keys, or by schema name for unmapped
            // ones. List.Remove drops only the first match of each.
            foreach (string s in selectedColumns)
                if (showOnHeader.Contains(s))
                    showOnHeader.Remove(s);

            ElreVan.Utilities.Tracer.LogExit(showOnHeader.Count);
            return showOnHeader;
        }
        /// <summary>
        /// userreading attribute as with key, corresponding schema as value
        /// </summary>
        public static Dictionary<string, MappingInformation> UserAttrMapWithInfo
        {
            // Reverse lookup used to turn schema names back into readable names. Each value
            // carries the readable key and the custom flag.
            get
            {
                // Built once from UserAttrWithInfo. Reading it first forces the main table to be
                // built too.
                if (AttributesHandler.userAttrMapWithInfo == null)
                {
                    AttributesHandler.userAttrMapWithInfo = new Dictionary<string, MappingInformation>();
                    // Non-custom entries are keyed by their schema name and custom ones by their
                    // own readable key. Add throws if two non-custom entries share a schema name,
                    // or if a custom key equals another entry's schema name.
                    foreach (var att in UserAttrWithInfo)
                    {
                        if (!att.Value.IsCustomdefined)
                            userAttrMapWithInfo.Add(att.Value.SchemaAttribute, new MappingInformation(att.Key, att.Value.IsCustomdefined));
                        else
                            if (att.Value.IsCustomdefined)
                                userAttrMapWithInfo.Add(att.Key, new MappingInformation(att.Key, att.Value.IsCustomdefined));
                    }
                }
                // Later edits to userAttrWithInfo do not reach this map once it has been built.
                return AttributesHandler.userAttrMapWithInfo;
            }
        }
        /// <summary>
        /// This method returns list of schema attributes which are not dispalyed 
        /// for future use in the main form.
        /// </summary>
        /// <returns>Dictionary</returns>
        public static List<string> ShowSchema(List<string> selectedColumns)
        {
            // Lists the schema names still available after the selected columns are taken out.
            // Unlike ShowSchemaPlusFormat, it keeps schema names and never swaps in readable keys.
            ElreVan.Utilities.Tracer.LogEntrace(selectedColumns.Count);
            List<string> showOnHeader = new List<string>();
            // Works on a copy of the schema cache, so the removals below do not change the cache.
            showOnHeader.AddRange(GetSchemaAttributes());

            Dictionary<string, AttributeInformation> userAttributes = AttributesWithInformation();
            AttributeInformation attValue;
            // A selected name is first taken as a schema name. Failing that, a non-custom readable
            // key removes its mapped schema name. Example: schema [a,b,c], K mapped to b,
            // selection [a,K] gives [c].
            foreach (string s in selectedColumns)
                if (showOnHeader.Contains(s))
                    showOnHeader.Remove(s);
                else
                    if (userAttributes.Keys.Contains(s))
                    {
                        // Selected custom keys, and names found in neither list, are ignored,
                        // because they stand for no schema column.
                        attValue = userAttributes[s];
                        // Removing a schema name that is already gone, for instance when both K
                        // and b are selected, does nothing.
                        if (!attValue.IsCustomdefined)
                            showOnHeader.Remove(attValue.SchemaAttribute);
                    }
            ElreVan.Utilities.Tracer.LogExit(showOnHeader.Count);
            return showOnHeader;
        }

        /// <summary>
        /// method will retuen the display value  from the given list 
        /// </summary>
        /// <param name="input">list of userdisplay items</param>
        /// <returns>returns the diffrence of user display list to schemalist</returns>
        public static List<string> ShowDisplayFormat(List<string> input)
        {
            // Returns readable keys from the table that are not yet displayed, in the table's
            // enumeration order. A null input throws here.
            ElreVan.Utilities.Tracer.LogEntrace(input.Count);
            List<string> showOnHeader = new List<string>();
            Dictionary<string, AttributeInformation> userAttributes = AttributesWithInformation();
            // Example: entries K mapped to s (non-custom) and C (custom); input ["s"] gives [C],
            // because K counts as displayed through its schema name, while input [] gives [K, C].
            foreach (var att in userAttributes)
            {
                // A custom entry is matched by its readable key alone. A non-custom entry is
                // matched by its key or by its schema name.
                if (att.Value.IsCustomdefined)
                {
                    if (!input.Contains(att.Key))
                        showOnHeader.Add(att.Key);
                }
                else
                    if (!att.Value.IsCustomdefined && !input.Contains(att.Key) && !input.Contains(att.Value.SchemaAttribute))
                        showOnHeader.Add(att.Key);
            }
            // Schema names that have no table entry never show up here; ShowSchema covers those.
            ElreVan.Utilities.Tracer.LogExit(showOnHeader.Count);
            return showOnHeader;
        }
    }
}
