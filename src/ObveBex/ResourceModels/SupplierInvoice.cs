/*
 * Describes the supplier invoice resource as two fixed tables of field descriptors, one for the
 * invoice head and one for its rows. Each descriptor pairs a name and a value type with a numeric
 * field index and a permission. Alongside the tables it exposes fixed ids through the
 * IResourceWithRowsModel properties: a database id for the head, a second one for the rows, and
 * the head field ids of the row collection and of the row count. The class holds no other state,
 * and its members can be read in any order.
 */
using System.Collections.Generic;
using ObveBex.Mappers;

namespace ObveBex.ResourceModels
{
    /// <summary>
    /// Every member returns a value that is fixed at construction, so two instances differ only in
    /// holding separate list objects built by the property initializers.
    /// </summary>
    internal class SupplierInvoice : IResourceWithRowsModel
    {
        /// <summary>
        /// Head fields use indices 0 to 47, with 37 left out; 37 is the id that
        /// AdkNumberRowsFieldId returns. The rows collection entry sits at 36, matching
        /// AdkRowsFieldId. From credit_invoice_copy_number on, each zero-based list position is one
        /// less than its index: that entry is at position 37 but carries index 38. The initializer
        /// runs once per instance and there is no setter, so each SupplierInvoice builds its own
        /// list, which callers see only as IEnumerable.
        /// </summary>
        public IEnumerable<ResourceField> Fields {
            get;
        } = new List<ResourceField>
        {
            new DoubleFieldModel("given_number", 0, FieldPermission.RW),
            new StringFieldModel("supplier_number", 1, FieldPermission.RW),
            new StringFieldModel("supplier_name", 2, FieldPermission.RW),
            new StringFieldModel("pgiro", 3, FieldPermission.RW),
            new StringFieldModel("organisation_number", 4, FieldPermission.RW),
            new StringFieldModel("bgiro", 5, FieldPermission.RW),
            new StringFieldModel("invoice_number", 6, FieldPermission.RW),
            new StringFieldModel("customer_number", 7, FieldPermission.RW),
            new DateFieldModel("invoice_date", 8, FieldPermission.RW),
            new DateFieldModel("due_date", 9, FieldPermission.RW),
            new StringFieldModel("currency_code", 10, FieldPermission.RW),
            new DoubleFieldModel("currency_rate", 11, FieldPermission.RW),
            new StringFieldModel("type_of_invoice", 12, FieldPermission.RW),
            new DoubleFieldModel("total", 13, FieldPermission.RW),
            new DoubleFieldModel("balance_current_currency", 14, FieldPermission.R),
            new DoubleFieldModel("outgoing_payments_current_currency", 15, FieldPermission.R),
            new DoubleFieldModel("vat_amount", 16, FieldPermission.RW),
            new DoubleFieldModel("cargo_fee", 17, FieldPermission.RW),
            new StringFieldModel("name_of_certifier", 18, FieldPermission.RW),
            new BooleanFieldModel("certified", 19, FieldPermission.RW),
            new BooleanFieldModel("cancelled", 20, FieldPermission.RW),
            new StringFieldModel("project", 21, FieldPermission.RW),
            new StringFieldModel("profit_centre", 22, FieldPermission.RW),
            new DoubleFieldModel("journal_number", 23, FieldPermission.R),
            new StringFieldModel("note1", 24, FieldPermission.RW),
            new StringFieldModel("note2", 25, FieldPermission.RW),
            new StringFieldModel("note3", 26, FieldPermission.RW),
            new DoubleFieldModel("currency_unit", 27, FieldPermission.R),
            new StringFieldModel("supplier_debt_account", 28, FieldPermission.RW),
            new StringFieldModel("code_of_central_bank", 29, FieldPermission.RW),
            new BooleanFieldModel("pay_with_currency_account", 30, FieldPermission.RW),
            new BooleanFieldModel("payment_abroad", 31, FieldPermission.R),
            new DoubleFieldModel("code_of_charge_on_payment_abroad", 32, FieldPermission.RW),
            new StringFieldModel("type_in_text", 33, FieldPermission.R),
            new StringFieldModel("verification_series_id", 34, FieldPermission.R),
            new BooleanFieldModel("change_of_stock", 35, FieldPermission.RW),
            new CollectionFieldModel("rows", 36, FieldPermission.RW),
            new DoubleFieldModel("credit_invoice_copy_number", 38, FieldPermission.RW),
            new DoubleFieldModel("credit_invoice_copy_what", 39, FieldPermission.RW),
            new StringFieldModel("credit_number", 40, FieldPermission.R),
            new BooleanFieldModel("ignore_check_invnr", 41, FieldPermission.RW),
            new StringFieldModel("document", 42, FieldPermission.RW),
            new DateFieldModel("timestamp", 43, FieldPermission.R),
            new BooleanFieldModel("autogiro", 44, FieldPermission.RW),
            new BooleanFieldModel("paymstop", 45, FieldPermission.RW),
            new StringFieldModel("local_remark", 46, FieldPermission.RW),
            new StringFieldModel("ai_imported_xml_name", 47, FieldPermission.R)
        };

        /// <summary>
        /// Row fields use indices 0 to 51, with 24 absent, so from bar_code on the list position is
        /// one less than the index: bar_code is at position 24 but carries index 25. The names
        /// profit_centre, project and timestamp also appear in the head table, so a lookup by name
        /// must know which of the two tables it searches. These descriptors go with the id that
        /// AdkRowsDatabaseId returns.
        /// </summary>
        public IEnumerable<ResourceField> RowFields {
            get;
        } = new List<ResourceField>
        {
            new StringFieldModel("article_number", 0, FieldPermission.RW),
            new StringFieldModel("supplier_article_number", 1, FieldPermission.RW),
            new DoubleFieldModel("quantity1", 2, FieldPermission.RW),
            new DoubleFieldModel("quantity2", 3, FieldPermission.RW),
            new DoubleFieldModel("quantity3", 4, FieldPermission.R),
            new DoubleFieldModel("price_each_current_currency", 5, FieldPermission.R),
            new DoubleFieldModel("price2", 6, FieldPermission.R),
            new DoubleFieldModel("discount", 7, FieldPermission.R),
            new BooleanFieldModel("amount_discount_flag", 8, FieldPermission.R),
            new DoubleFieldModel("amount_current_currency", 9, FieldPermission.RW),
            new DoubleFieldModel("amount_domestic_currency", 10, FieldPermission.RW),
            new StringFieldModel("account_number", 11, FieldPermission.RW),
            new StringFieldModel("profit_centre", 12, FieldPermission.RW),
            new StringFieldModel("project", 13, FieldPermission.RW),
            new StringFieldModel("text", 14, FieldPermission.RW),
            new StringFieldModel("unit", 15, FieldPermission.RW),
            new StringFieldModel("vat_code", 16, FieldPermission.R),
            new BooleanFieldModel("note_of_outstanding_orders", 17, FieldPermission.R),
            new DateFieldModel("date2", 18, FieldPermission.R),
            new StringFieldModel("type_of_row", 19, FieldPermission.R),
            new DoubleFieldModel("contribution_degree", 20, FieldPermission.R),
            new DoubleFieldModel("contribution_margin", 21, FieldPermission.R),
            new BooleanFieldModel("print", 22, FieldPermission.R),
            new BooleanFieldModel("print2", 23, FieldPermission.R),
            new StringFieldModel("bar_code", 25, FieldPermission.RW),
            new DateFieldModel("date3", 26, FieldPermission.R),
            new StringFieldModel("article_type", 27, FieldPermission.R),
            new StringFieldModel("from_type", 28, FieldPermission.RW),
            new DoubleFieldModel("from_document", 29, FieldPermission.RW),
            new DoubleFieldModel("from_docrow", 30, FieldPermission.RW),
            new DoubleFieldModel("rownumber", 31, FieldPermission.R),
            new StringFieldModel("connection_type", 32, FieldPermission.R),
            new DoubleFieldModel("connection_document", 33, FieldPermission.R),
            new DoubleFieldModel("connection_docrow", 34, FieldPermission.R),
            new StringFieldModel("serial_number", 35, FieldPermission.R),
            new StringFieldModel("batch_number", 36, FieldPermission.R),
            new DateFieldModel("best_before", 37, FieldPermission.R),
            new DoubleFieldModel("notify_qt1", 38, FieldPermission.R),
            new DoubleFieldModel("notify_qt2", 39, FieldPermission.R),
            new BooleanFieldModel("pin_booking", 40, FieldPermission.R),
            new DoubleFieldModel("num_pin_booking", 41, FieldPermission.R),
            new BooleanFieldModel("labour_cost", 42, FieldPermission.RW),
            new DoubleFieldModel("qt_booking", 43, FieldPermission.R),
            new StringFieldModel("order_base_type", 44, FieldPermission.R),
            new StringFieldModel("user_id", 45, FieldPermission.R),
            new DoubleFieldModel("structure_order", 46, FieldPermission.R),
            new BooleanFieldModel("package", 47, FieldPermission.R),
            new BooleanFieldModel("structure", 48, FieldPermission.R),
            new DateFieldModel("timestamp", 49, FieldPermission.R),
            new StringFieldModel("tax_reduction_types_id", 50, FieldPermission.R),
            new DoubleFieldModel("hours_worked", 51, FieldPermission.R)
        };
        /// <summary>
        /// These name constants equal the names of the head descriptors at index 42 (document) and
        /// index 0 (given_number), so renaming either entry in Fields means changing the matching
        /// constant too.
        /// </summary>
        public const string FIELD_DOCUMENT = "document";
        public const string FIELD_GIVEN_NUMBER = "given_number";

        /// <summary>
        /// Returns the constant 8 on every call; the row table has its own id, 9, from
        /// AdkRowsDatabaseId.
        /// </summary>
        public int AdkDatabaseId {
            get {
                return 8;
            }
        }
        /// <summary>
        /// Returns 36, the same index given to the rows CollectionFieldModel in Fields; changing
        /// one without the other would leave the id and the descriptor pointing at different
        /// fields.
        /// </summary>
        public int AdkRowsFieldId {
            get {
                return 36;
            }
        }

        /// <summary>
        /// Returns 37, an index that no descriptor in Fields uses, so this field is reached only
        /// through this id and never through a named entry.
        /// </summary>
        public int AdkNumberRowsFieldId {
            get {
                return 37;
            }
        }

        /// <summary>
        /// Returns 9, the id that goes with the RowFields table, distinct from the 8 that
        /// AdkDatabaseId returns for the head.
        /// </summary>
        public int AdkRowsDatabaseId {
            get {
                return 9;
            }
        }
    }
}
