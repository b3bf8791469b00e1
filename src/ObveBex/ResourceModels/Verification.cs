/*
 * Describes a record type with nested rows as fixed metadata: its database id, the database id of
 * its rows, the field ids for the rows collection, row count and booking year, and two lists that
 * pair each exposed field name with a numeric id and a read or read-write permission. The class
 * holds no state beyond these constant values. The header list reaches the rows through the
 * collection entry whose id equals AdkRowsFieldId, and RowFields describes the entries of that
 * collection.
 */
using System.Collections.Generic;
using ObveBex.Mappers;

namespace ObveBex.ResourceModels
{
    class Verification : IResourceWithRowsModel, IResourceModel, IResourceWithBookingYearModel
    {
        public int AdkDatabaseId => 65;

        public int AdkRowsFieldId => 14;
        
        /// <summary>
        /// Id 15 has no entry in Fields, so the row-count value is described only here and not as a
        /// named field.
        /// </summary>
        public int AdkNumberRowsFieldId => 15;

        public int AdkRowsDatabaseId => 66;

        /// <summary>
        /// Matches the id of the "aar_id" entry, which is read-write on the header but read-only in
        /// RowFields.
        /// </summary>
        public int AdkBookingYearFieldId => 0;

        public IEnumerable<ResourceField> Fields { get; } = new List<ResourceField> {
            new StringFieldModel("aar_id", 0, FieldPermission.RW),
            new DoubleFieldModel("ver_nr",1, FieldPermission.R),
            new DateFieldModel("date1",2, FieldPermission.RW),
            new DateFieldModel("date2",3, FieldPermission.R),
            new DateFieldModel("date3",4, FieldPermission.R),
            new StringFieldModel("info",5, FieldPermission.RW),
            new DoubleFieldModel("debit",6, FieldPermission.R),
            new DoubleFieldModel("credit",7, FieldPermission.R),
            new DoubleFieldModel("debit_r",8, FieldPermission.R),
            new DoubleFieldModel("credit_r",9, FieldPermission.R),
            new StringFieldModel("sign",10, FieldPermission.R),
            new StringFieldModel("ksign",11, FieldPermission.R),
            new DoubleFieldModel("corrects",12, FieldPermission.R),
            new DoubleFieldModel("corrected",13, FieldPermission.R),
            new CollectionFieldModel("rows", 14, FieldPermission.RW),
            new StringFieldModel("ver_serie",16, FieldPermission.RW),
            new StringFieldModel("type_of_journal",17, FieldPermission.R),
            new DoubleFieldModel("journal_nr", 18, FieldPermission.R ),
            new DateFieldModel("timestamp",19, FieldPermission.R),

        };

        /// <summary>
        /// Ids run without gaps from 0 to 15; amount, account, info, project, profit_centre,
        /// sub_account and quantity are writable, and the rest are read-only.
        /// </summary>
        public IEnumerable<ResourceField> RowFields { get; } = new List<ResourceField>
        {
            new StringFieldModel("aar_id",0, FieldPermission.R),
            new DoubleFieldModel("ver_nr",1, FieldPermission.R),
            new DoubleFieldModel("row",2, FieldPermission.R),
            new DateFieldModel("date1",3, FieldPermission.R),
            new DateFieldModel("date2",4, FieldPermission.R),
            new DoubleFieldModel("amount",5, FieldPermission.RW),
            new BooleanFieldModel("added",6, FieldPermission.R),
            new BooleanFieldModel("deleted",7, FieldPermission.R),
            new StringFieldModel("account",8, FieldPermission.RW),
            new StringFieldModel("info",9, FieldPermission.RW),
            new StringFieldModel("project",10, FieldPermission.RW),
            new StringFieldModel("profit_centre",11, FieldPermission.RW),
            new StringFieldModel("ksign",12, FieldPermission.R),
            new StringFieldModel("sub_account",13, FieldPermission.RW),
            new DoubleFieldModel("quantity",14, FieldPermission.RW),
            new StringFieldModel("ver_serie",15, FieldPermission.R),
        };
    }
}
