/// <summary>
/// Holds relative asset paths with no file extension, grouped under prefabs/map, prefabs/effect,
/// prefabs/ui, scriptable and table, plus three arrays of level table paths. EffectSquare passes
/// SquareArtRoot, SquareBang and SquareNormalBang to both ResourcePool.Instance.Pop and Push, so a
/// path also serves as the pool key, and an object must be pushed under the same path it was popped
/// with. Every member is a mutable static field that is read at run time. The three level arrays
/// name disjoint table numbers.
/// </summary>
public class GlobalResPath
{
    /// <summary>
    /// The constructor sets nothing. All paths are static and are read without an instance.
    /// </summary>
    public GlobalResPath()
    {

    }

    /// <summary>
    /// These six paths share the prefabs/map prefix.
    /// </summary>
    public static string TiledMapPath = "prefabs/map/TiledMap";
    public static string TiledPath = "prefabs/map/NormalTiled";
    public static string BaseBlockPath = "prefabs/map/BaseBlock";
    public static string AreaBlockPath = "prefabs/map/AreaBlock";
    public static string SameColorBlockPath = "prefabs/map/SameColorBlock";
    public static string SquareBlockPath = "prefabs/map/SquareBlock";

    /// <summary>
    /// These two sit under scriptable/ rather than prefabs/.
    /// </summary>
    public static string IconsPath = "scriptable/icons";
    public static string AudiosPath = "scriptable/audios";
    public static string BlockDestroyPath_A = "prefabs/effect/BaseBlockDestroy_A";
    /// <summary>
    /// The value ends in _B_B while the field ends in _B; the asset reached is the one the value
    /// names.
    /// </summary>
    public static string BlockDestroyPath_B = "prefabs/effect/BaseBlockDestroy_B_B";
    public static string AreaBlockDestroyPath = "prefabs/effect/AreaBlockDestroy";
    public static string RedPacketPath = "prefabs/effect/RedPacket";
    public static string FlyScorePath = "prefabs/effect/FlyScore";
    public static string GestureGuidance = "prefabs/effect/GestureGuidance";


    public static string FlyCoinPath = "prefabs/effect/FlyCoin";
    public static string QuickCoinEffect = "prefabs/effect/ScatteredCoin";

    public static string SameColorLine = "prefabs/effect/SameColorEmitLightning_Line";
    public static string SameColorShake = "prefabs/effect/SamecolorTargetShake";
    /// <summary>
    /// EffectSquare pops one of these per flyer at the origin and pushes each back with 0 once
    /// every flyer has arrived.
    /// </summary>
    public static string SquareArtRoot = "prefabs/effect/SquareArtRoot";
    /// <summary>
    /// EffectSquare pops this once per effect, guarded by its bang flag, and pushes it back in the
    /// same call with 1f.
    /// </summary>
    public static string SquareNormalBang = "prefabs/effect/SquareNormalBang";

    /// <summary>
    /// EffectSquare pops one of these per target tile and pushes them back with 1f after the last
    /// arrival.
    /// </summary>
    public static string SquareBang = "prefabs/effect/SquareBang";
    public static string SameColorDestroy = "prefabs/effect/SameColorDestroy";
    public static string SameColorClose = "prefabs/effect/SameColor_Close";
    public static string EffectHint = "prefabs/effect/hint";
    public static string EffectShowScore = "prefabs/effect/ShowScore";

    public static string UICtrlSoundSwitchPath = "prefabs/ui/UICtrlSoundSwitch";


    public static string FlyRedPackagePath = "prefabs/effect/RedPackageFlyer";

    public static string BubbleFragmentsRoot = "prefabs/effect/BubbleFragmentEffect";
    /// <summary>
    /// The value spells Fragnebts where the field says Fragments; only the value serves as the
    /// path.
    /// </summary>
    public static string BubbleFragmentsPiece = "prefabs/effect/BubbleFragnebtsEffectClip";

    public static string FloatText = "prefabs/effect/FloatTxt";

    public static string MainPanelCardPrefabPath = "prefabs/effect/CardFlyer";

    public static string FireworkPath = "prefabs/effect/FireworkBackgroud";    //烟花爆炸特效，用于关卡结算奖励buff激活
    public static string WonderfulFireworkPath = "prefabs/effect/WonderfulFireworkBackgroud"; //more wonderful礼包的烟花特效，用于棋盘刷新时特效播放

    /// <summary>
    /// Both bomber paths sit under prefabs/map rather than prefabs/effect.
    /// </summary>
    public static string BomberResPath = "prefabs/map/BomberBlock";  //四个方向的轰炸动画
    public static string BomberMissileResPath = "prefabs/map/BomberMissileBlock";  //四个方向的炮弹动画

    /// <summary>
    /// Two-element int array. Because the field is a shared static array, any code holding the
    /// reference can change an element in place, and every reader sees the change.
    /// </summary>
    public static int[] LevelColors = { 20, 20 };
    //关卡样式配置
    public static string[] LevelDataTablePath = {   "table/LevelData_51", "table/LevelData_52", "table/LevelData_53", "table/LevelData_54", "table/LevelData_55",
                                                    "table/LevelData_56", "table/LevelData_57", "table/LevelData_58", "table/LevelData_59", "table/LevelData_60",
                                                    "table/LevelData_61", "table/LevelData_62", "table/LevelData_63", "table/LevelData_64", "table/LevelData_65",
                                                    "table/LevelData_66", "table/LevelData_67", "table/LevelData_68", "table/LevelData_69", "table/LevelData_70",

                                                    "table/LevelData_101", "table/LevelData_102", "table/LevelData_103", "table/LevelData_104", "table/LevelData_105",
                                                    "table/LevelData_106", "table/LevelData_107", "table/LevelData_108", "table/LevelData_109", "table/LevelData_110",
                                                    "table/LevelData_111", "table/LevelData_112", "table/LevelData_113", "table/LevelData_114", "table/LevelData_115",
                                                    "table/LevelData_116", "table/LevelData_117", "table/LevelData_118", "table/LevelData_119", "table/LevelData_120"};

    /// <summary>
    /// Twenty paths, LevelData_1 to LevelData_20 in order, so index i names LevelData_(i+1): index
    /// 0 gives LevelData_1 and index 19 gives LevelData_20. The array above holds forty paths,
    /// 51–70 then 101–120, so its index 20 is LevelData_101. The array below holds a hundred paths,
    /// 151–250.
    /// </summary>
    public static string[] RandomThreeLevelDataTablePath = { "table/LevelData_1", "table/LevelData_2", "table/LevelData_3", "table/LevelData_4", "table/LevelData_5",
                                                    "table/LevelData_6", "table/LevelData_7", "table/LevelData_8", "table/LevelData_9", "table/LevelData_10",
                                                    "table/LevelData_11", "table/LevelData_12", "table/LevelData_13", "table/LevelData_14", "table/LevelData_15",
                                                    "table/LevelData_16", "table/LevelData_17", "table/LevelData_18", "table/LevelData_19", "table/LevelData_20"};
    //连连看关卡配置
    public static string[] EggsLevelDataTablePath = {   "table/LevelData_151", "table/LevelData_152", "table/LevelData_153", "table/LevelData_154", "table/LevelData_155", "table/LevelData_156", "table/LevelData_157", "table/LevelData_158", "table/LevelData_159", "table/LevelData_160",
                                                        "table/LevelData_161", "table/LevelData_162", "table/LevelData_163", "table/LevelData_164", "table/LevelData_165", "table/LevelData_166", "table/LevelData_167", "table/LevelData_168", "table/LevelData_169", "table/LevelData_170",
                                                        "table/LevelData_171", "table/LevelData_172", "table/LevelData_173", "table/LevelData_174", "table/LevelData_175", "table/LevelData_176", "table/LevelData_177", "table/LevelData_178", "table/LevelData_179", "table/LevelData_180",
                                                        "table/LevelData_181", "table/LevelData_182", "table/LevelData_183", "table/LevelData_184", "table/LevelData_185", "table/LevelData_186", "table/LevelData_187", "table/LevelData_188", "table/LevelData_189", "table/LevelData_190",
                                                        "table/LevelData_191", "table/LevelData_192", "table/LevelData_193", "table/LevelData_194", "table/LevelData_195", "table/LevelData_196", "table/LevelData_197", "table/LevelData_198", "table/LevelData_199", "table/LevelData_200",
                                                        "table/LevelData_201", "table/LevelData_202", "table/LevelData_203", "table/LevelData_204", "table/LevelData_205", "table/LevelData_206", "table/LevelData_207", "table/LevelData_208", "table/LevelData_209", "table/LevelData_210",
                                                        "table/LevelData_211", "table/LevelData_212", "table/LevelData_213", "table/LevelData_214", "table/LevelData_215", "table/LevelData_216", "table/LevelData_217", "table/LevelData_218", "table/LevelData_219", "table/LevelData_220",
                                                        "table/LevelData_221", "table/LevelData_222", "table/LevelData_223", "table/LevelData_224", "table/LevelData_225", "table/LevelData_226", "table/LevelData_227", "table/LevelData_228", "table/LevelData_229", "table/LevelData_230",
                                                        "table/LevelData_231", "table/LevelData_232", "table/LevelData_233", "table/LevelData_234", "table/LevelData_235", "table/LevelData_236", "table/LevelData_237", "table/LevelData_238", "table/LevelData_239", "table/LevelData_240",
                                                        "table/LevelData_241", "table/LevelData_242", "table/LevelData_243", "table/LevelData_244", "table/LevelData_245", "table/LevelData_246", "table/LevelData_247", "table/LevelData_248", "table/LevelData_249", "table/LevelData_250"};
}
