/*
 * Shows a dialog that lists the placeholder names allowed in notice text and returns the chosen
 * one wrapped in square brackets. LoadMacros fills the list for a given expiration type before the
 * dialog is shown. GetSelectedMacro is read after the dialog closes, and the Insert and Cancel
 * buttons close it with OK or Cancel.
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
            // duplicate entries.
            lbMacros.Items.Clear();
            lbMacros.Items.Add(Constants.StrUserName);
            lbMacros.Items.Add(Constants.StrUserLogin);
            lbMacros.Items.Add(Constants.StrPasswordDaysLeft);
            lbMacros.Items.Add(Constants.StrPasswordExpirationDateTime);
            lbMacros.Items.Add(Constants.StrWhenPasswordWillExpire);
            lbMacros.Items.Add(Constants.StrWhenPasswordHasExpired);
            lbMacros.Items.Add(Constants.StrMaxPasswordAge);

            // Password notices also get the minimum age and minimum length placeholders, and
            // account notices get the lockout ones; any other type keeps only the seven shared
            // entries.
            switch (expType)
            {
                case ExpirationType.password:
                    lbMacros.Items.Add(Constants.StrMinPasswordAge);
                    lbMacros.Items.Add(Constants.StrMinPasswordLength);
                    break;
                case ExpirationType.account:
                    lbMacros.Items.Add(Constants.StrAccountLockout);
                    lbMacros.Items.Add(Constants.StrAccountLockoutDuration);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Возвращает выбранный пользователем элемент макроса в полном виде: [Макрос] (с квадратными скобочками)
        /// </summary>
        public string GetSelectedMacro
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                string str = string.Empty;
                // With no selection the result stays an empty string; a selected item X gives [X].
                if (lbMacros.SelectedItem != null)
                    str = "[" + lbMacros.SelectedItem + "]";
                return str;
            }
        }
    }
}
