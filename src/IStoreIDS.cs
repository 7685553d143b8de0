/// <summary>
/// Groups string constants: a dotted build identifier, a REMOVE_AD value that starts with a dot so
/// it can be appended to another identifier, a short VIRTUAL_CURRENCY code, and 29 character
/// identifiers in which each constant's number matches the number in its value, from Character1 to
/// Character29. All are const, so the compiler copies their values into every caller. Callers in
/// another assembly keep the old value until they are rebuilt.
/// </summary>
public class IStoreIDS
{
    public const string BUILD_ID = "com.example.circlify";
    
    public const string REMOVE_AD = ".removead";
    public const string VIRTUAL_CURRENCY = "vc";
    
    public const string CHARACTER_1 = "Character1";
    public const string CHARACTER_2 = "Character2";
    public const string CHARACTER_3 = "Character3";
    public const string CHARACTER_4 = "Character4";
    public const string CHARACTER_5 = "Character5";
    public const string CHARACTER_6 = "Character6";
    public const string CHARACTER_7 = "Character7";
    public const string CHARACTER_8 = "Character8";
    public const string CHARACTER_9 = "Character9";
    public const string CHARACTER_10 = "Character10";
    public const string CHARACTER_11 = "Character11";
    public const string CHARACTER_12 = "Character12";
    public const string CHARACTER_13 = "Character13";
    public const string CHARACTER_14 = "Character14";
    public const string CHARACTER_15 = "Character15";
    public const string CHARACTER_16 = "Character16";
    public const string CHARACTER_17 = "Character17";
    public const string CHARACTER_18 = "Character18";
    public const string CHARACTER_19 = "Character19";
    public const string CHARACTER_20 = "Character20";
    public const string CHARACTER_21 = "Character21";
    public const string CHARACTER_22 = "Character22";
    public const string CHARACTER_23 = "Character23";
    public const string CHARACTER_24 = "Character24";
    public const string CHARACTER_25 = "Character25";
    public const string CHARACTER_26 = "Character26";
    public const string CHARACTER_27 = "Character27";
    public const string CHARACTER_28 = "Character28";
    public const string CHARACTER_29 = "Character29";
}
