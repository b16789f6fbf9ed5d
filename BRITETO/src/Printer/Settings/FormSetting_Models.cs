/*
 * Gives each printer model its own settings form type. Every one inherits FormSetting_Seagull's
 * four byte fields, its protocol list (ESC, TSC, STAR, CPCL, ZPL), its read and write buttons and
 * their handlers. No subclass overrides anything; they differ only in how they are constructed.
 * Most keep the implicit parameterless constructor. Two take a protocol number that goes into
 * WhichProtocol, and five take the BasePrinter that SetPrinter receives.
 */
namespace BRITETO.Printer.Settings
{
    // The model-specific parameter forms FormFunctionTest opens. Nothing says how they differ from
    // FormSetting_Seagull, so each is that form with the constructor its caller uses.

    public class FormSetting_106B_Seagull : FormSetting_Seagull { }

    /// <summary>
    /// A bodyless subclass like this gets C#'s implicit parameterless constructor, which only runs
    /// FormSetting_Seagull's own constructor, so creating one builds the base form under another
    /// type name.
    /// </summary>
    public class FormSetting_106B_SF : FormSetting_Seagull { }

    public class FormSetting_118_Seagull : FormSetting_Seagull { }

    public class FormSetting_A300 : FormSetting_Seagull { }

    public class FormSetting_A300S : FormSetting_Seagull { }

    public class FormSetting_D21 : FormSetting_Seagull { }

    public class FormSetting_D31S : FormSetting_Seagull { }

    public class FormSetting_DL886 : FormSetting_Seagull { }

    public class FormSetting_DL886W : FormSetting_Seagull { }

    public class FormSetting_DL888C : FormSetting_Seagull { }

    public class FormSetting_E200 : FormSetting_Seagull { }

    public class FormSetting_HD : FormSetting_Seagull { }

    public class FormSetting_HD100 : FormSetting_Seagull { }

    public class FormSetting_HD5880 : FormSetting_Seagull { }

    public class FormSetting_HT : FormSetting_Seagull { }

    public class FormSetting_KM108 : FormSetting_Seagull { }

    public class FormSetting_KM108BT : FormSetting_Seagull { }

    public class FormSetting_KM118BT : FormSetting_Seagull { }

    public class FormSetting_KM218BT : FormSetting_Seagull { }

    public class FormSetting_LPG4NoNet : FormSetting_Seagull { }

    public class FormSetting_M240 : FormSetting_Seagull { }

    public class FormSetting_M601 : FormSetting_Seagull { }

    public class FormSetting_MLP2 : FormSetting_Seagull { }

    public class FormSetting_MPD2 : FormSetting_Seagull { }

    public class FormSetting_MPT23 : FormSetting_Seagull { }

    public class FormSetting_MPT2_LV : FormSetting_Seagull { }

    public class FormSetting_MPT2BT4 : FormSetting_Seagull { }

    public class FormSetting_MPT725 : FormSetting_Seagull { }

    public class FormSetting_MPT8 : FormSetting_Seagull { }

    public class FormSetting_N41 : FormSetting_Seagull { }

    public class FormSetting_PAT : FormSetting_Seagull { }

    public class FormSetting_PM271 : FormSetting_Seagull { }

    public class FormSetting_PM381 : FormSetting_Seagull { }

    public class FormSetting_Protech : FormSetting_Seagull { }

    public class FormSetting_R42_Seagull : FormSetting_Seagull { }

    public class FormSetting_SF106S : FormSetting_Seagull { }

    public class FormSetting_ShangMi : FormSetting_Seagull { }

    public class FormSetting_SMP_240L : FormSetting_Seagull { }

    public class FormSetting_T300 : FormSetting_Seagull { }

    public class FormSetting_VL : FormSetting_Seagull { }

    /// <summary>
    /// Declaring this constructor removes the implicit parameterless one, so this form can only be
    /// created with a protocol number. The base constructor runs first, so WhichProtocol is
    /// assigned after the base form is built and before the caller can show it.
    /// </summary>
    public class FormSetting_MPT_EII : FormSetting_Seagull
    {
        public FormSetting_MPT_EII(int whichProtocol)
        {
            WhichProtocol = whichProtocol;
        }
    }

    public class FormSetting_SM_L300 : FormSetting_Seagull
    {
        public FormSetting_SM_L300(int whichProtocol)
        {
            WhichProtocol = whichProtocol;
        }
    }

    /// <summary>
    /// Because the printer comes in through the constructor, SetPrinter has already run when the
    /// caller gets the form back. No check is made on the value here.
    /// </summary>
    public class FormSetting_Deli_581 : FormSetting_Seagull
    {
        public FormSetting_Deli_581(BasePrinter printer)
        {
            SetPrinter(printer);
        }
    }

    public class FormSetting_Deli_801 : FormSetting_Seagull
    {
        public FormSetting_Deli_801(BasePrinter printer)
        {
            SetPrinter(printer);
        }
    }

    public class FormSetting_FJ : FormSetting_Seagull
    {
        public FormSetting_FJ(BasePrinter printer)
        {
            SetPrinter(printer);
        }
    }

    public class FormSetting_TP80BE : FormSetting_Seagull
    {
        public FormSetting_TP80BE(BasePrinter printer)
        {
            SetPrinter(printer);
        }
    }

    /// <summary>
    /// Like the other printer-taking forms, it has no parameterless constructor, so any code that
    /// creates it must pass a printer.
    /// </summary>
    public class FormSetting_TP80 : FormSetting_Seagull
    {
        public FormSetting_TP80(BasePrinter printer)
        {
            SetPrinter(printer);
        }
    }
}
