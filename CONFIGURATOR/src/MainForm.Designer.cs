namespace CONFIGURATOR
{
    partial class MainForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.projectMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.openMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.generateMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.buildMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.uploadMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.controllerMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.settingsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.infoMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.startMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pauseMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.stopMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.timeMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.resetMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.debugMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.devicesMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.readMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.writeMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.projectListBox = new System.Windows.Forms.ListBox();
            this.debugPanel = new System.Windows.Forms.Panel();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.projectMenu,
            this.controllerMenu,
            this.debugMenu});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(784, 24);
            this.menuStrip1.TabIndex = 0;
            // 
            // projectMenu
            // 
            this.projectMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openMenuItem,
            this.saveMenuItem,
            this.generateMenuItem,
            this.buildMenuItem,
            this.uploadMenuItem});
            this.projectMenu.Name = "projectMenu";
            this.projectMenu.Text = "Проект";
            // 
            // openMenuItem
            // 
            this.openMenuItem.Name = "openMenuItem";
            this.openMenuItem.Text = "Открыть…";
            this.openMenuItem.Click += new System.EventHandler(this.openMenuItem_Click);
            // 
            // saveMenuItem
            // 
            this.saveMenuItem.Name = "saveMenuItem";
            this.saveMenuItem.Text = "Сохранить…";
            this.saveMenuItem.Click += new System.EventHandler(this.saveMenuItem_Click);
            // 
            // generateMenuItem
            // 
            this.generateMenuItem.Name = "generateMenuItem";
            this.generateMenuItem.Text = "Генерировать код";
            this.generateMenuItem.Click += new System.EventHandler(this.generateMenuItem_Click);
            // 
            // buildMenuItem
            // 
            this.buildMenuItem.Name = "buildMenuItem";
            this.buildMenuItem.Text = "Компилировать";
            this.buildMenuItem.Click += new System.EventHandler(this.buildMenuItem_Click);
            // 
            // uploadMenuItem
            // 
            this.uploadMenuItem.Name = "uploadMenuItem";
            this.uploadMenuItem.Text = "Загрузить в контроллер…";
            this.uploadMenuItem.Click += new System.EventHandler(this.uploadMenuItem_Click);
            // 
            // controllerMenu
            // 
            this.controllerMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.settingsMenuItem,
            this.infoMenuItem,
            this.startMenuItem,
            this.pauseMenuItem,
            this.stopMenuItem,
            this.timeMenuItem,
            this.resetMenuItem});
            this.controllerMenu.Name = "controllerMenu";
            this.controllerMenu.Text = "Контроллер";
            // 
            // settingsMenuItem
            // 
            this.settingsMenuItem.Name = "settingsMenuItem";
            this.settingsMenuItem.Text = "Настройка…";
            this.settingsMenuItem.Click += new System.EventHandler(this.settingsMenuItem_Click);
            // 
            // infoMenuItem
            // 
            this.infoMenuItem.Name = "infoMenuItem";
            this.infoMenuItem.Text = "Информация";
            this.infoMenuItem.Click += new System.EventHandler(this.infoMenuItem_Click);
            // 
            // startMenuItem
            // 
            this.startMenuItem.Name = "startMenuItem";
            this.startMenuItem.Text = "Пуск";
            this.startMenuItem.Click += new System.EventHandler(this.startMenuItem_Click);
            // 
            // pauseMenuItem
            // 
            this.pauseMenuItem.Name = "pauseMenuItem";
            this.pauseMenuItem.Text = "Пауза";
            this.pauseMenuItem.Click += new System.EventHandler(this.pauseMenuItem_Click);
            // 
            // stopMenuItem
            // 
            this.stopMenuItem.Name = "stopMenuItem";
            this.stopMenuItem.Text = "Стоп";
            this.stopMenuItem.Click += new System.EventHandler(this.stopMenuItem_Click);
            // 
            // timeMenuItem
            // 
            this.timeMenuItem.Name = "timeMenuItem";
            this.timeMenuItem.Text = "Установить время";
            this.timeMenuItem.Click += new System.EventHandler(this.timeMenuItem_Click);
            // 
            // resetMenuItem
            // 
            this.resetMenuItem.Name = "resetMenuItem";
            this.resetMenuItem.Text = "Перезагрузка";
            this.resetMenuItem.Click += new System.EventHandler(this.resetMenuItem_Click);
            // 
            // debugMenu
            // 
            this.debugMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.devicesMenuItem,
            this.readMenuItem,
            this.writeMenuItem});
            this.debugMenu.Name = "debugMenu";
            this.debugMenu.Text = "Отладка";
            // 
            // devicesMenuItem
            // 
            this.devicesMenuItem.Name = "devicesMenuItem";
            this.devicesMenuItem.Text = "Приборы";
            this.devicesMenuItem.Click += new System.EventHandler(this.devicesMenuItem_Click);
            // 
            // readMenuItem
            // 
            this.readMenuItem.Name = "readMenuItem";
            this.readMenuItem.Text = "Прочитать";
            this.readMenuItem.Click += new System.EventHandler(this.readMenuItem_Click);
            // 
            // writeMenuItem
            // 
            this.writeMenuItem.Name = "writeMenuItem";
            this.writeMenuItem.Text = "Записать";
            this.writeMenuItem.Click += new System.EventHandler(this.writeMenuItem_Click);
            // 
            // projectListBox
            // 
            this.projectListBox.Dock = System.Windows.Forms.DockStyle.Left;
            this.projectListBox.Location = new System.Drawing.Point(0, 24);
            this.projectListBox.Name = "projectListBox";
            this.projectListBox.Size = new System.Drawing.Size(360, 537);
            this.projectListBox.TabIndex = 1;
            // 
            // debugPanel
            // 
            this.debugPanel.AutoScroll = true;
            this.debugPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.debugPanel.Location = new System.Drawing.Point(360, 24);
            this.debugPanel.Name = "debugPanel";
            this.debugPanel.Size = new System.Drawing.Size(424, 537);
            this.debugPanel.TabIndex = 2;
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(784, 561);
            this.Controls.Add(this.debugPanel);
            this.Controls.Add(this.projectListBox);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Конфигуратор Spider";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem projectMenu;
        private System.Windows.Forms.ToolStripMenuItem openMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveMenuItem;
        private System.Windows.Forms.ToolStripMenuItem generateMenuItem;
        private System.Windows.Forms.ToolStripMenuItem buildMenuItem;
        private System.Windows.Forms.ToolStripMenuItem uploadMenuItem;
        private System.Windows.Forms.ToolStripMenuItem controllerMenu;
        private System.Windows.Forms.ToolStripMenuItem settingsMenuItem;
        private System.Windows.Forms.ToolStripMenuItem infoMenuItem;
        private System.Windows.Forms.ToolStripMenuItem startMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pauseMenuItem;
        private System.Windows.Forms.ToolStripMenuItem stopMenuItem;
        private System.Windows.Forms.ToolStripMenuItem timeMenuItem;
        private System.Windows.Forms.ToolStripMenuItem resetMenuItem;
        private System.Windows.Forms.ToolStripMenuItem debugMenu;
        private System.Windows.Forms.ToolStripMenuItem devicesMenuItem;
        private System.Windows.Forms.ToolStripMenuItem readMenuItem;
        private System.Windows.Forms.ToolStripMenuItem writeMenuItem;
        private System.Windows.Forms.ListBox projectListBox;
        private System.Windows.Forms.Panel debugPanel;
    }
}
