/*
 * Shows a DateSelectForm modally and clicks its accept or cancel button from code, then checks the
 * dialog result and the selected date.
 */
using System;
using System.Windows.Forms;
using Gidro;
using Xunit;

public class DateSelectFormTests
{
    static DialogResult Close(DateSelectForm form, Func<DateSelectForm, IButtonControl> button)
    {
        // The click happens only once the dialog is visible, so ShowDialog returns the result that
        // the button sets and does not wait for a user.
        form.Shown += (s, e) => button(form).PerformClick();
        return form.ShowDialog();
    }

    [Fact]
    public void AcceptGivesOkAndTheDateCancelGivesCancel()
    {
        var date = new DateTime(2024, 5, 17);
        using (var form = new DateSelectForm())
        {
            form.SelectedDate = date;
            Assert.Equal(DialogResult.OK, Close(form, f => f.AcceptButton));
            Assert.Equal(date, form.SelectedDate.Date);
        }
        using (var form = new DateSelectForm())
            Assert.Equal(DialogResult.Cancel, Close(form, f => f.CancelButton));
    }
}
