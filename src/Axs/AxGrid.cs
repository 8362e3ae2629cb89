using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Obsalin.Axs
{
    /// <summary>A grid of Datas that shows them again when AdaPerubahan is set, until Stop().</summary>
    public class AxGrid<T> : UserControl
    {
        protected readonly DataGridView Grid = new DataGridView
        {
            Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, RowHeadersVisible = false,
            SelectionMode = DataGridViewSelectionMode.FullRowSelect
        };
        private List<T> _datas = new List<T>();
        private bool _running = true;
        private bool _adaPerubahan;

        public AxGrid()
        {
            Controls.Add(Grid);
        }

        public List<T> Datas
        {
            get => _datas;
            set => _datas = value ?? new List<T>();
        }

        /// <summary>Setting it shows the data again, while the grid is running.</summary>
        public bool AdaPerubahan
        {
            get => _adaPerubahan;
            set
            {
                _adaPerubahan = value;
                if (!value || !_running || IsDisposed) return;
                if (InvokeRequired) BeginInvoke(new Action(RefreshGrid));
                else RefreshGrid();
            }
        }

        /// <summary>Stops the refreshing.</summary>
        public void Stop()
        {
            _running = false;
        }

        public bool IsRUNNING()
        {
            return _running;
        }

        /// <summary>What the grid binds to.</summary>
        protected virtual object View(List<T> datas) => datas;

        private void RefreshGrid()
        {
            _adaPerubahan = false;
            Grid.DataSource = View(Datas.ToList());
        }
    }
}
