/*
 * Shows a dialog that lists the placeholder names allowed in notice text and returns the chosen
 * one as a #{name} macro, the form NotificationExecuter.ApplyMacros expands. LoadMacros fills the
 * list for a given expiration type before the dialog is shown. GetSelectedMacro is read after the
 * dialog closes, and the Insert and Cancel buttons close it with OK or Cancel.
 */
using System.Windows.Forms;
using PasswordExpirationNotifier;
using System.Runtime.CompilerServices;

namespace PasswordExpirationNotifierGUI
{
    /// <summary>
    /// Класс определяет форму, на которую выводится список доступных макросов.
    /// </summary>
    public partial class InsertMacros : Form
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public InsertMacros()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Загружает макросы в зависимости от <see cref="PasswordExpirationNotifier.ExpirationType"/>
        /// </summary>
        /// <param name="expType">Тип записи</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void LoadMacros(ExpirationType expType)
        {
            // Clearing first lets the same dialog be reloaded for another expiration type without
            // duplicate entries. The names are the ones EditMail offers.
            lbMacros.Items.Clear();
            lbMacros.Items.AddRange(EditMail.GetMacros(expType).ToArray());
        }

        /// <summary>
        /// Возвращает выбранный пользователем элемент макроса в полном виде: #{Макрос}
        /// </summary>
        public string GetSelectedMacro
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                string macro = string.Empty;
                // With no selection the result stays an empty string; a selected item X gives #{X}.
                if (lbMacros.SelectedItem != null)
                    macro = "#{" + lbMacros.SelectedItem + "}";
                return macro;
            }
        }
    }
}
