/*
 * Describes the supplier resource for the mappers. AdkDatabaseId returns the constant 12, and
 * Fields holds 65 typed entries. Each entry has a snake_case name, an integer index and, for most,
 * a permission. The list is built by a property initializer for each instance and exposed through
 * IEnumerable with a getter only. The indices rise in declaration order but are not contiguous, so
 * an entry's index and its position in the list can differ.
 */
using System.Collections.Generic;
using ObveBex.Mappers;

namespace ObveBex.ResourceModels
{
    /// <summary>
    /// With no access modifier, this top-level class is internal and can be seen only inside its
    /// own assembly. It meets IResourceModel through the two members below.
    /// </summary>
    class Supplier : IResourceModel
    {

        /// <summary>
        /// This is a computed getter with no stored state. It returns the same literal on every
        /// read, independent of anything in Fields.
        /// </summary>
        public int AdkDatabaseId
        {
            get
            {
                return 12;
            }
        }

        /// <summary>
        /// Indices skip 10. telephone carries 9 and fax carries 11, so from fax onward each entry's
        /// index is one more than its list position; for example, fax sits at position 10 with
        /// index 11, and code_of_bank_country sits at position 64 with index 65. Permissions fall
        /// into three groups. Most entries pass RW, and ai_id alone passes R. debt, payment_sent,
        /// last_invoice_date, both accumulate_turnover totals and timestamp pass none. Amounts and
        /// the printoption_order and copy_order settings use DoubleFieldModel. Flags such as
        /// payment_abroad, inactive and autogiro use BooleanFieldModel.
        /// </summary>
        public IEnumerable<ResourceField> Fields { get; } = new List<ResourceField>()
        {
            new StringFieldModel("number", 0, FieldPermission.RW),
            new StringFieldModel("name", 1, FieldPermission.RW),
            new StringFieldModel("short_name", 2, FieldPermission.RW),
            new StringFieldModel("mailing_address", 3, FieldPermission.RW),
            new StringFieldModel("mailing_address2", 4, FieldPermission.RW),
            new StringFieldModel("visiting_address", 5, FieldPermission.RW),
            new StringFieldModel("zipcode", 6, FieldPermission.RW),
            new StringFieldModel("city", 7, FieldPermission.RW),
            new StringFieldModel("country", 8, FieldPermission.RW),
            new StringFieldModel("telephone", 9, FieldPermission.RW),
            new StringFieldModel("fax", 11, FieldPermission.RW),
            new StringFieldModel("reference", 12, FieldPermission.RW),
            new StringFieldModel("our_reference", 13, FieldPermission.RW),
            new StringFieldModel("organisation_number", 14, FieldPermission.RW),
            new StringFieldModel("code_of_currency", 15, FieldPermission.RW),
            new StringFieldModel("code_of_language", 16, FieldPermission.RW),
            new StringFieldModel("bgiro", 17, FieldPermission.RW),
            new StringFieldModel("pgiro", 18, FieldPermission.RW),
            new StringFieldModel("our_customer_number", 19, FieldPermission.RW),
            new DoubleFieldModel("credit_limit", 20, FieldPermission.RW),
            new DoubleFieldModel("debt", 21),
            new DoubleFieldModel("payment_sent", 22),
            new DateFieldModel("last_invoice_date", 23),
            new DoubleFieldModel("accumulate_turnover_this_year", 24),
            new DoubleFieldModel("accumulate_turnover_last_year", 25),
            new StringFieldModel("code_of_terms_of_payment", 26, FieldPermission.RW),
            new StringFieldModel("code_of_terms_of_delivery", 27, FieldPermission.RW),
            new StringFieldModel("code_of_way_of_delivery", 28, FieldPermission.RW),
            new StringFieldModel("remark1", 29, FieldPermission.RW),
            new StringFieldModel("remark2", 30, FieldPermission.RW),
            new StringFieldModel("sort_order", 31, FieldPermission.RW),
            new StringFieldModel("code_of_country", 32, FieldPermission.RW),
            new StringFieldModel("code_of_central_bank", 33, FieldPermission.RW),
            new StringFieldModel("reciever_number_of_bank", 34, FieldPermission.RW),
            new StringFieldModel("swift_address", 35, FieldPermission.RW),
            new StringFieldModel("code_of_bank", 36, FieldPermission.RW),
            new StringFieldModel("name_of_bank", 37, FieldPermission.RW),
            new StringFieldModel("address_of_bank", 38, FieldPermission.RW),
            new StringFieldModel("zipcode_of_bank", 39, FieldPermission.RW),
            new StringFieldModel("city_of_bank", 40, FieldPermission.RW),
            new BooleanFieldModel("payment_abroad", 41, FieldPermission.RW),
            new DoubleFieldModel("bg_code_of_fee_for_payment_abroad", 42, FieldPermission.RW),
            new StringFieldModel("email", 43, FieldPermission.RW),
            new StringFieldModel("www", 44, FieldPermission.RW),
            new StringFieldModel("document", 45, FieldPermission.RW),
            new BooleanFieldModel("ocr_supplier", 46, FieldPermission.RW),
            new BooleanFieldModel("currency_account", 47, FieldPermission.RW),
            new StringFieldModel("eanloc", 48, FieldPermission.RW),
            new BooleanFieldModel("eu_payment_sek_eur", 49, FieldPermission.RW),
            new StringFieldModel("notes", 50, FieldPermission.RW),
            new StringFieldModel("mobile_phone", 51, FieldPermission.RW),
            new StringFieldModel("sign", 52, FieldPermission.RW),
            new BooleanFieldModel("ignore_organisation_number_check", 53, FieldPermission.RW),
            new DateFieldModel("timestamp", 54),
            new StringFieldModel("profit_centre", 55, FieldPermission.RW),
            new StringFieldModel("project", 56, FieldPermission.RW),
            new BooleanFieldModel("inactive", 57, FieldPermission.RW),
            new BooleanFieldModel("autogiro", 58, FieldPermission.RW),
            new DoubleFieldModel("printoption_order", 59, FieldPermission.RW),
            new DoubleFieldModel("copy_order", 60, FieldPermission.RW),
            new StringFieldModel("edi_receiver_id_other_id", 61, FieldPermission.RW),
            new StringFieldModel("electronic_reference", 62, FieldPermission.RW),
            new StringFieldModel("service_provider", 63, FieldPermission.RW),
            new StringFieldModel("ai_id", 64, FieldPermission.R),
            new StringFieldModel("code_of_bank_country", 65, FieldPermission.RW)
        };
    }
}
