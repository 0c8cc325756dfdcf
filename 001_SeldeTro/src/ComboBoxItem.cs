/*
 * Describes one combo box entry; Id, Text and Selected wrap private fields, while Value, Name and
 * IsKid are separate auto-properties.
 */
namespace SeldeTro
{
    public class ComboBoxItem
    {
        private int id;
        private string text;
        private bool selected;

        public int Id { get => id; set => id = value; }
        /// <summary>
        /// ToString shows Text first, falling back to Name, then an empty string.
        /// </summary>
        public string Text { get => text; set => text = value; }
        public bool Selected { get => selected; set => selected = value; }
        public int Value { get; set; }
        public string Name { get; set; }
        public bool IsKid { get; set; }

        /// <summary>What a combo box shows for the item.</summary>
        public override string ToString() => Text ?? Name ?? "";
    }
}
