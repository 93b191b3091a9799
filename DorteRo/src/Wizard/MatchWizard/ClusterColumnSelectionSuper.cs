/*
 * Base wizard control that offers data columns as checkable candidates for one column type, each
 * shown with sample values from the preview table. GetBindingList collects the columns that are
 * still Others or already have the requested type. Each ColumnCandidate's checkbox property writes
 * straight back to the shared ColDef, so ticking a column assigns the type and unticking returns
 * it to Others.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using match_interop;
using DorteRo.Application.Strategy_Classes;
using DorteRo.Application.Strategy_Classes.Clustering;

namespace DorteRo.Wizard.MatchWizard
{
    public class ClusterColumnSelectionSuper : UserControl
    {
        protected ClusterStrategy _strat;
        protected DataTable _preview;
        protected Button _nextbutton;
        public ClusterColumnSelectionSuper(Button nextbutton, ClusterStrategy strat, DataTable previewdata)
        {
            _nextbutton = nextbutton;
            _strat = strat;
            _preview = previewdata;
        }

        protected string GetDescriptionData(string column)
        { 
            // Joins every preview row's value for the column, each followed by " ; ", so rows
            // holding A and B give "A ; B ; ". An empty preview gives an empty string.
            string _ret = "";
            foreach(DataRow r in _preview.Rows)
            {
                _ret += r[column] + " ; ";
            }
            return _ret;
        }

        protected BindingList<ColumnCandidate> GetBindingList(IColDef.ColumnType type)
        {
            BindingList<ColumnCandidate> Catbinding = new BindingList<ColumnCandidate>();
            foreach (ColDef cd in _strat.Data.ColumnList)
            {
                // Columns that already hold some other type are left out of this list.
                if (cd.ColumnType == IColDef.ColumnType.Others || cd.ColumnType == type)
                    Catbinding.Add(new ColumnCandidate(cd, type, GetDescriptionData(cd.ColumnName)));
            }
            return Catbinding;
        }

        protected class ColumnCandidate
        {
            private ColDef c_coldef;
            private IColDef.ColumnType c_coltype;
            private string c_desc;

            public ColumnCandidate(ColDef coldef, IColDef.ColumnType coltype, string description)
            {
                this.c_coldef = coldef;
                this.c_coltype = coltype;
                this.c_desc = description;
            }

            public String colname
            {
                get 
                {
                    return c_coldef.GetColumnName();
                }
            }

            public Boolean colbool 
            {
                get
                {
                    // Checked exactly when the column currently holds this candidate's type.
                    return c_coldef.ColumnType == c_coltype;
                }

                set
                {
                    if (value) 
                        c_coldef.ColumnType = c_coltype; 
                    else
                        c_coldef.ColumnType = IColDef.ColumnType.Others;
                }
            }

            public String colcontents
            {
                get
                {
                    return c_desc;
                }
            }


        }

    }
}
