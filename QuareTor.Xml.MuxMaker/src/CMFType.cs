namespace QuareTor.Xml.MuxMaker
{
/// <summary>
/// mux_CMFLib.dllで使うパラメータ定義
/// </summary>
public enum CMFType {
 /// <summary>
 /// Parameter values used by mux_CMFLib.dll; their order sets their underlying integers, 0 and 1.
 /// </summary>
 SonyCMF,									// SonyCMF
 BDCMF										// BD CMF
};

}
