/*
 * Holds the fixed table that turns a command's resource name into the model instance handed to a
 * controller and the kind of controller that runs it. ApplicationController finds an entry by
 * exact Name with FirstOrDefault, so names must stay unique: a second entry with a name already
 * used would never be found. The SupplierInvoice type backs two names, one routed to the verb
 * controllers and one to the file-connection handler.
 */
using System.Collections.Generic;
using ObveBex.ResourceModels;
namespace ObveBex.SharedClasses
{
    public class AdkResourceMappingResolver
    {
        /// <summary>
        /// Each entry holds one model instance created with the list, so every lookup of a name
        /// returns that same instance.
        /// </summary>
        public IEnumerable<ResourceMap> Resources { get; } = new List<ResourceMap>
        {
            new ResourceMap("ACCOUNT", new Account(), TypeOfController.DefaultRest),
            new ResourceMap("AGREEMENT", new Agreement(), TypeOfController.DefaultRest),
            new ResourceMap("ARTICLE", new Article(), TypeOfController.DefaultRest),
            new ResourceMap("ARTICLE_NAME", new ArticleName(), TypeOfController.DefaultRest),
            new ResourceMap("CUSTOMER", new Customer(), TypeOfController.DefaultRest),
            new ResourceMap("INVOICE", new Invoice(), TypeOfController.DefaultRest),
            new ResourceMap("ATTACHMENT", new Attachment(), TypeOfController.FileConnection),
            new ResourceMap("PRICE", new Price(), TypeOfController.DefaultRest),
            new ResourceMap("PRM2", new CompanySettings(), TypeOfController.DefaultRest),
            new ResourceMap("PROJECT", new Project(), TypeOfController.DefaultRest),
            new ResourceMap("SUPPLIER", new Supplier(), TypeOfController.DefaultRest),
            new ResourceMap("SUPPLIER_INVOICE", new SupplierInvoice(), TypeOfController.DefaultRest),
            new ResourceMap("SUPPLIER_INVOICE_FILE_CONNECTION", new SupplierInvoice(), TypeOfController.FileConnection),
            new ResourceMap("TAX_REDUCTION", new TaxReduction(), TypeOfController.DefaultRest),
            new ResourceMap("TAX_REDUCTION_TYPE", new TaxReductionType(), TypeOfController.DefaultRest),
            new ResourceMap("TERMS_OF_DELIVERY", new TermsOfDelivery(), TypeOfController.DefaultRest),
            new ResourceMap("TERMS_OF_PAYMENT", new TermsOfPayment(), TypeOfController.DefaultRest),
            new ResourceMap("UNIT", new Unit(), TypeOfController.DefaultRest),
            new ResourceMap("VERIFICATION", new Verification(), TypeOfController.DefaultRest),
            new ResourceMap("WAY_OF_DELIVERY", new WayOfDelivery(), TypeOfController.DefaultRest)
        };
    }

    /// <summary>
    /// Its three properties have only getters and are set only in the constructor.
    /// </summary>
    public class ResourceMap
    {
        public string Name{ get;}
        public IResourceModel ResourceModel{get;}
        public TypeOfController TypeOfController { get; }

        public ResourceMap(string name,IResourceModel resourceModel,TypeOfController typeOfController)
        {
            Name = name;
            ResourceModel = resourceModel;
            TypeOfController = typeOfController;
        }
    }

    /// <summary>
    /// DefaultRest sends a command to the GET, PUT, POST or DELETE controller by its method;
    /// FileConnection accepts only POST and picks a handler by model type.
    /// </summary>
    public enum TypeOfController
    {
        DefaultRest,
        FileConnection
    }
}
