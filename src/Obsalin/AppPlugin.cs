/*
 * Wraps one account for the host: the constructor builds the working form first, then the template
 * window around it, and stop, reset and start all go to that working form.
 */
using System.Threading.Tasks;

namespace Obsalin;

public class AppPlugin : IPlugin2
{
    public readonly Account Account;
    public readonly FrmBobaedreamCoKr FrmPlugin;
    public readonly FrmTemplate FrmTemplate;

    public AppPlugin(Account account, dynamic frmMenu)
    {
        Account = account;
        FrmPlugin = new FrmBobaedreamCoKr(account, frmMenu);
        FrmTemplate = new FrmTemplate(account, frmMenu, FrmPlugin);
    }

    public string Name()
    {
        string text = Account.Code;
        string text2 = "༅";
        int num = 847122216;
        // The separator between code and id is rebuilt by SERT on every call.
        return text + Module1.SERT(text2, num) + Account.Id;
    }

    public FrmTemplate PluginForm()
    {
        return FrmTemplate;
    }

    public void Stop()
    {
        FrmPlugin.Close();
    }

    public void ResetCount()
    {
        FrmPlugin.ResetCount();
    }

    public async Task Start()
    {
        FrmPlugin.Start();
    }
}
