using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace JaldeMex.Automation.SoMachineBasic.Catalog.EntitiesCatalog
{
    /// <summary>
    /// A catalogue entry (controller, module or cartridge), read from a Device element of the catalogue data.
    /// </summary>
    public class Device
    {
        private readonly bool _isExpander;

        internal Device(XElement e)
        {
            Identification = new CatalogIdentification { Type = e.Int("Type") };
            _isExpander = e.Bool("IsExpander");
            ConfigurationStructure = e.Element("ConfigurationStructure").AttributeMap();
            Connectors = e.Elements("Connector").Select(c => new CatalogConnector(c)).ToList();
            SupportedInputScopes = e.Elements("SupportedInputScope").Select(s => new DynamiqueEnumType { Name = s.Name(), Value = s.Int("Value") }).ToList();
            ConfForSpecialModule = CatalogXml.Optional(e.Element("ConfForSpecialModule"), x => new CatalogConfForSpecialModule(x));
            ConfigurationMapping = CatalogXml.Optional(e.Element("ConfigurationMapping"), x => new CatalogConfigurationMapping(x));
            CatalogException = CatalogXml.Optional(e.Element("CatalogException"), x => new CatalogExceptionSet(x));
        }

        public CatalogIdentification Identification { get; }

        public Dictionary<string, string> ConfigurationStructure { get; }

        public IEnumerable<CatalogConnector> Connectors { get; }

        public List<DynamiqueEnumType> SupportedInputScopes { get; }

        public CatalogConfForSpecialModule ConfForSpecialModule { get; }

        public CatalogConfigurationMapping ConfigurationMapping { get; }

        public CatalogExceptionSet CatalogException { get; }

        /// <returns>true for a bus expansion module (TM3 transmitter)</returns>
        public bool IsExpander() => _isExpander;
    }

    public class CatalogIdentification
    {
        /// <summary>The numeric type id of the module (0 when it has none).</summary>
        public int Type { get; set; }
    }

    public class DynamiqueEnumType
    {
        public string Name { get; set; }

        public int Value { get; set; }
    }

    public class CatalogConnector
    {
        internal CatalogConnector(XElement e)
        {
            ConnectorId = e.Int("ConnectorId");
            HostParameterSet = CatalogXml.Optional(e.Element("HostParameterSet"), x => new CatalogParameterSet(x));
        }

        public int ConnectorId { get; }

        public CatalogParameterSet HostParameterSet { get; }
    }

    public class CatalogParameterSet
    {
        internal CatalogParameterSet(XElement e)
        {
            Parameters = e.Elements("Parameter").Select(p => new CatalogParameter(p)).ToList();
        }

        public IEnumerable<CatalogParameter> Parameters { get; }
    }

    public class CatalogParameter
    {
        internal CatalogParameter(XElement e)
        {
            ParameterId = e.Int("ParameterId");
            Custom = CatalogXml.Optional(e.Element("Custom"), x => CatalogXml.ToExpando(x) as IDictionary<string, object>);
        }

        public int ParameterId { get; }

        /// <summary>The Custom element as an ExpandoObject tree (see CatalogXml.ToExpando); null when absent.</summary>
        public IDictionary<string, object> Custom { get; }
    }

    public class CatalogConfigurationMapping
    {
        internal CatalogConfigurationMapping(XElement e)
        {
            DefaultInputModuleName = (string)e.Attribute("DefaultInputModuleName");
            DefaultOutputModuleName = (string)e.Attribute("DefaultOutputModuleName");
            Modules = e.Elements("Module").ToDictionary(m => m.Name(), m => new CatalogModuleMapping(m));
        }

        public string DefaultInputModuleName { get; }

        public string DefaultOutputModuleName { get; }

        public Dictionary<string, CatalogModuleMapping> Modules { get; }
    }

    public class CatalogModuleMapping
    {
        internal CatalogModuleMapping(XElement e)
        {
            Types = e.Elements("Type").ToDictionary(t => t.Name(), t => new CatalogTypeMapping(t));
        }

        public Dictionary<string, CatalogTypeMapping> Types { get; }
    }

    public class CatalogTypeMapping
    {
        internal CatalogTypeMapping(XElement e)
        {
            Scopes = e.Elements("Scope").ToDictionary(s => s.Name(), s => new CatalogScopeMapping { IsMinMaxSigned = s.Bool("IsMinMaxSigned"), IsSpecialScope = s.Bool("IsSpecialScope") });
        }

        public Dictionary<string, CatalogScopeMapping> Scopes { get; }
    }

    public class CatalogScopeMapping
    {
        public bool IsMinMaxSigned { get; set; }

        public bool IsSpecialScope { get; set; }
    }

    /// <summary>
    /// How the configuration buffer of an analog module is laid out.
    /// </summary>
    public class CatalogConfForSpecialModule
    {
        internal CatalogConfForSpecialModule(XElement e)
        {
            OperationModeSetting = CatalogXml.Optional(e.Element("OperationModeSetting"), x => new CatalogOperationModeSetting(x));
            InputsToRead = CatalogXml.Optional(e.Element("InputsToRead"), x => new CatalogBufferPart(x));
            InputType = CatalogXml.Optional(e.Element("InputType"), x => new CatalogInputType(x));
            DA0CH = CatalogXml.Optional(e.Element("DA0CH"), x => new CatalogBufferPart(x));
            InputLimit = CatalogXml.Optional(e.Element("InputLimit"), x => new CatalogBufferPart(x));
            OutputLimit = CatalogXml.Optional(e.Element("OutputLimit"), x => new CatalogBufferPart(x));
        }

        public CatalogOperationModeSetting OperationModeSetting { get; }

        public CatalogBufferPart InputsToRead { get; }

        public CatalogInputType InputType { get; }

        public CatalogBufferPart DA0CH { get; }

        public CatalogBufferPart InputLimit { get; }

        public CatalogBufferPart OutputLimit { get; }
    }

    /// <summary>
    /// A part of a configuration buffer: its length, its default byte value and its start index.
    /// </summary>
    public class CatalogBufferPart
    {
        internal CatalogBufferPart(XElement e)
        {
            Length = e.Int("Length");
            DefaultValue = e.Int("DefaultValue");
            Index = e.Int("Index");
        }

        public int Length { get; }

        public int DefaultValue { get; }

        public int Index { get; }
    }

    public class CatalogOperationModeSetting : CatalogBufferPart
    {
        internal CatalogOperationModeSetting(XElement e) : base(e)
        {
            Parameters = e.Element("Parameters").AttributeMap();
            IsBigBuffer = e.Bool("IsBigBuffer");
            CopyType = e.Bool("CopyType");
            Custom = e.Bool("Custom");
            InputIndex = e.Int("InputIndex");
            OutputIndex = e.Int("OutputIndex");
        }

        /// <summary>Names of types and scopes with a special meaning (param1 .. param5, paramSC, paramScopeThreshold, paramTypeNtc).</summary>
        public Dictionary<string, string> Parameters { get; }

        public bool IsBigBuffer { get; }

        public bool CopyType { get; }

        public bool Custom { get; }

        public int InputIndex { get; }

        public int OutputIndex { get; }
    }

    public class CatalogInputType
    {
        internal CatalogInputType(XElement e)
        {
            Length = e.Int("Length");
            DefaultValue = (int?)e.Attribute("DefaultValue");
            IsModeValue = e.Bool("IsModeValue");
            Custom = e.Bool("Custom");
        }

        public int Length { get; }

        /// <summary>The input type byte; null when it comes from the module's input mode (IsModeValue).</summary>
        public int? DefaultValue { get; }

        public bool IsModeValue { get; }

        public bool Custom { get; }
    }

    public class CatalogExceptionSet
    {
        internal CatalogExceptionSet(XElement e)
        {
            CustomExceptions = e.Elements("CustomException").Select(x => new CustomException
            {
                IsInput = x.Bool("IsInput"), IsType = x.Bool("IsType"), IsAllowed = x.Bool("IsAllowed"),
                Value = x.Int("Value"), InternalCatalogVersion = x.Int("InternalCatalogVersion")
            }).ToList();
        }

        public IEnumerable<CustomException> CustomExceptions { get; }
    }

    /// <summary>
    /// A type or scope value of an analog module that needs a given internal catalog version.
    /// </summary>
    public class CustomException
    {
        public bool IsInput { get; set; }

        public bool IsType { get; set; }

        public bool IsAllowed { get; set; }

        public int Value { get; set; }

        public int InternalCatalogVersion { get; set; }
    }
}
