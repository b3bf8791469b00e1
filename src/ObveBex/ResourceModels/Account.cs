/*
 * Describes the account resource as a fixed table of 25 typed fields and tags it with database id
 * 11 through IResourceModel. Each field pairs an external name with a position from 0 to 24. The
 * list is built once per instance and is not changed here.
 */
using System.Collections.Generic;
using ObveBex.Mappers;

namespace ObveBex.ResourceModels
{
    class Account :  IResourceModel
    {

        public int AdkDatabaseId => 11;
        /// <summary>
        /// Positions run unbroken from 0 to 24 in list order. Most fields are strings:
        /// manual_coding, not_active and never_detailed are boolean, timestamp is a date, and saldo
        /// and balance are doubles. Unlike the other models, no field here passes a
        /// FieldPermission.
        /// </summary>
        public IEnumerable<ResourceField> Fields { get; } = new List<ResourceField>
        {
            new StringFieldModel("season_id", 0),
            new StringFieldModel("number", 1),
            new StringFieldModel("text", 2),
            new StringFieldModel("vat_code", 3),
            new StringFieldModel("sru_code", 4),
            new StringFieldModel("debit_credit", 5),
            new StringFieldModel("automation_devide", 6),
            new BooleanFieldModel("manual_coding", 7),
            new StringFieldModel("profit_centre_on_account", 8),
            new StringFieldModel("profit_centre", 9),
            new StringFieldModel("project_on_account", 10),
            new StringFieldModel("project", 11),
            new StringFieldModel("sub_account", 12),
            new StringFieldModel("sub_account_definition", 13),
            new StringFieldModel("quantity_unit_on_account", 14),
            new StringFieldModel("quantity_unit", 15),
            new StringFieldModel("quantity_unit_normal", 16),
            new StringFieldModel("row_info_on_account", 17),
            new StringFieldModel("row_info", 18),
            new StringFieldModel("type_of_account", 19),
            new BooleanFieldModel("not_active", 20),
            new BooleanFieldModel("never_detailed", 21),
            new DateFieldModel("timestamp", 22),
            new DoubleFieldModel("saldo", 23),
            new DoubleFieldModel("balance", 24),
    };
    }
}
