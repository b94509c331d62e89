using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;
using VCLClasses;
namespace EZContactBook
{
	/// <summary>
	/// Prints one envelope on the default printer. The sender and recipient lines go into the
	/// places [S1]..[S7] and [R1]..[R7] of the template Envelope.rtf beside the .exe; the filled
	/// text is then drawn line by line, the lines before the [R1] line top-left and the rest in the
	/// middle-right. Without a printer the filled text is shown instead. The form itself is never
	/// shown.
	/// </summary>
	public class frmRichView : Form
	{
		private IContainer components;
		private RichTextBox rtbEnvelope;
		public TStringList listSenderData;
		public TStringList listRecipientData;
		private int recipientLine;
		
		public frmRichView()
		{
			this.InitializeComponent();
		}
		
		public void PrintEnvelope()
		{
			string templateFile = Path.Combine(Application.StartupPath, "Envelope.rtf");
			this.rtbEnvelope.LoadFile(templateFile, RichTextBoxStreamType.RichText);
			this.recipientLine = Array.FindIndex(this.rtbEnvelope.Lines, line => line.Contains("[R1]"));
			this.FillPlaces("S", this.listSenderData);
			this.FillPlaces("R", this.listRecipientData);
			
			using (PrintDocument printDocument = new PrintDocument())
			{
				if (!printDocument.PrinterSettings.IsValid)
				{
					MessageBox.Show("No printer is available, so this envelope was not printed:" + Environment.NewLine + Environment.NewLine + this.rtbEnvelope.Text.Trim(), "Can not print envelope", MessageBoxButtons.OK, MessageBoxIcon.Stop);
					return;
				}
				printDocument.DocumentName = "Envelope";
				printDocument.DefaultPageSettings.Landscape = true;
				printDocument.PrintPage += new PrintPageEventHandler(this.printDocument_PrintPage);
				printDocument.Print();
			}
		}
		
		/// <summary>
		/// Replaces [prefix1]..[prefix7] with the list's lines, each with one line so the line
		/// numbers stay; lines past the seventh are joined onto the seventh place.
		/// </summary>
		private void FillPlaces(string prefix, TStringList data)
		{
			for (int i = 1; i <= 7; i++)
			{
				string value = i <= data.Count ? data[i - 1] : "";
				for (int j = 7; i == 7 && j < data.Count; j++)
				{
					value += ", " + data[j];
				}
				int position = this.rtbEnvelope.Find("[" + prefix + i + "]");
				if (position >= 0)
				{
					this.rtbEnvelope.Select(position, prefix.Length + 3);
					this.rtbEnvelope.SelectedText = value.Replace("\r", " ").Replace("\n", " ");
				}
			}
		}
		
		private void printDocument_PrintPage(object sender, PrintPageEventArgs e)
		{
			string[] lines = this.rtbEnvelope.Lines;
			// Everything is measured in points, the font included (World units follow PageUnit):
			// Mono takes the printer's default unit as points rather than hundredths of an inch and
			// draws a Point-sized font a third too large. The page is always landscape, but Mono
			// hands PageBounds over unturned, hence Max and Min.
			e.Graphics.PageUnit = GraphicsUnit.Point;
			float pageWidth = Math.Max(e.PageBounds.Width, e.PageBounds.Height) * 0.72f;
			float pageHeight = Math.Min(e.PageBounds.Width, e.PageBounds.Height) * 0.72f;
			using (Font font = new Font(this.rtbEnvelope.Font.FontFamily, this.rtbEnvelope.Font.SizeInPoints, FontStyle.Regular, GraphicsUnit.World))
			{
				float x = 36f;
				float y = 36f;
				for (int i = 0; i < lines.Length; i++)
				{
					if (i == this.recipientLine)
					{
						x = pageWidth * 0.45f;
						y = pageHeight * 0.45f;
					}
					e.Graphics.DrawString(lines[i], font, Brushes.Black, x, y);
					y += font.Size * 1.2f;
				}
			}
		}
		
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		private void InitializeComponent()
		{
			this.rtbEnvelope = new RichTextBox();
			base.SuspendLayout();
			this.rtbEnvelope.Dock = DockStyle.Fill;
			this.rtbEnvelope.Font = new Font("Arial", 11f);
			this.rtbEnvelope.Name = "rtbEnvelope";
			this.rtbEnvelope.TabIndex = 0;
			this.rtbEnvelope.WordWrap = false;
			base.AutoScaleDimensions = new SizeF(6f, 13f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.ClientSize = new Size(600, 400);
			base.Controls.Add(this.rtbEnvelope);
			base.Name = "frmRichView";
			this.Text = "Envelope";
			base.ResumeLayout(false);
		}
	}
}
