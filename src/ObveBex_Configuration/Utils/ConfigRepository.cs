/*
 * Loads and saves the ObveBex configuration, an XML document holding the application settings and
 * the company list. Every static write first reads the whole file, changes one part, and writes
 * the whole file back, so the other parts are kept. An instance takes one snapshot of both parts
 * when it is constructed. ReadCompanyList remembers the list it returns, and UpdateCompany later
 * saves exactly that list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using ObveBex.Models;

namespace ObveBex_Configuration.Utils
{
    /// <summary>
    /// The shared configuration: one XML file beside the running program, read by the service and written by the configurator.
    /// </summary>
    public class ConfigRepository
    {
        /// <summary>
        /// The XML root element is named ObveBex, and the two properties become its child elements.
        /// </summary>
        [XmlRoot("ObveBex")]
        public class ConfigFile
        {
            public AppConfigModel AppConfig { get; set; } = new AppConfigModel();
            public List<Company> Companies { get; set; } = new List<Company>();
        }

        /// <summary>
        /// BaseDirectory ties the file to the folder of the running program, so each program reads
        /// the file in its own folder.
        /// </summary>
        private static readonly string FilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ObveBexConfig.xml");
        private static readonly XmlSerializer Serializer = new XmlSerializer(typeof(ConfigFile));
        /// <summary>
        /// This is shared by the whole process; it is set only by ReadCompanyList and read only by
        /// UpdateCompany.
        /// </summary>
        private static List<Company> lastReadCompanies;

        public AppConfigModel AppConfig { get; }
        public List<Company> Companies { get; }

        public ConfigRepository()
        {
            var file = Read();
            AppConfig = file.AppConfig;
            Companies = file.Companies;
        }

        private static ConfigFile Read()
        {
            // A missing file yields the default settings and an empty list. No file is created
            // until a write.
            if (!File.Exists(FilePath))
                return new ConfigFile();
            using (var stream = File.OpenRead(FilePath))
                return (ConfigFile)Serializer.Deserialize(stream);
        }

        private static void Write(ConfigFile file)
        {
            // File.Create replaces any existing content, so the file always holds exactly the
            // object passed in.
            using (var stream = File.Create(FilePath))
                Serializer.Serialize(stream, file);
        }

        public static AppConfigModel ReadAppConfig() => Read().AppConfig;

        public static void WriteAppConfig(AppConfigModel model)
        {
            var file = Read();
            file.AppConfig = model;
            Write(file);
        }

        /// <summary>
        /// Each call deserializes a fresh list and keeps it for UpdateCompany, so edits must be
        /// made to the list from the latest call.
        /// </summary>
        public static List<Company> ReadCompanyList() => lastReadCompanies = Read().Companies;

        public static void AddCompany(Company company)
        {
            var file = Read();
            file.Companies.Add(company);
            Write(file);
        }

        /// <summary>Saves the list that ReadCompanyList returned last, with the changes made to its companies.</summary>
        public static void UpdateCompany()
        {
            var file = Read();
            // The stored list is replaced as a whole by the remembered one, so ReadCompanyList
            // must have been called earlier in this process.
            file.Companies = lastReadCompanies;
            Write(file);
        }

        public static void DeleteCompany(string companyName)
        {
            var file = Read();
            // Removes every company whose name matches exactly, compared case-sensitively. With no
            // match the file is still rewritten, unchanged.
            file.Companies.RemoveAll(c => c.CompanyName == companyName);
            Write(file);
        }
    }
}
