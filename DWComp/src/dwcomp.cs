using System;
using System.Runtime.InteropServices;
using System.IO;
    using System.Runtime.CompilerServices;


// DVD-Rレイヤコンパレータ インタフェイス
namespace DWComp
{
public partial class CVerifyImage
{
    public CVerifyImage()
    {
        m_srcPath = "";
        m_dstPath = "";
        m_xmlPath = "";
        m_src0Len = 0;
        m_src0Fs = null;		//長さを持つデータ
        m_src0Br = null;		//長さを持つデータ
        m_src0Fs = null;		//長さを持たないデータ
        m_src1Br = null;		//長さを持たないデータ
    }

    public void Init(string xmlPath, string bdcmfPath, CProgress prog)
    {
        m_xmlPath = xmlPath;
        m_bdcmfPath = bdcmfPath;
        m_prog = prog; 
    }

    //XMLコールバック関数
    public void ValidationCallBack(System.Object sender, System.Xml.Schema.ValidationEventArgs args)
    {
        m_bInvalidXML = true;
        string st = args.Message;
    }



    public DWComp_ErrorCode setBDDestinationInfo(System.Xml.XmlNode pNode)
    {
        int counter;
        System.Xml.XmlNodeList cNodeList = pNode.ChildNodes;
        //子要素の個数を取得
        for (counter = 0; counter < cNodeList.Count; counter++)
        {
            //ノードタイプがXmlNodeType.Elementの場合、情報取得
            if (cNodeList.Item(counter).NodeType == System.Xml.XmlNodeType.Element)
            {
                //子ノードのローカル名を取得
                string str = cNodeList.Item(counter).LocalName;
                if (string.Equals(str, "DIR"))
                {
                    m_pBDDestinationName = cNodeList.Item(counter).InnerText;
                    continue;
                }
                if (string.Equals(str, "Device"))
                {
                    m_pBDDestinationDevice = cNodeList.Item(counter).InnerText;
                    continue;
                }
            }
        }
        return DWComp_ErrorCode.DWCOMP_SUCCESSFUL;
    }

    public DWComp_ErrorCode setCPInfo(System.Xml.XmlNode pNode)
    {
        int counter;
         System.Xml.XmlNodeList cNodeList = pNode.ChildNodes;
        //子要素の個数を取得
        for (counter = 0; counter < cNodeList.Count; counter++)
        {
            //ノードタイプがXmlNodeType.Elementの場合、情報取得
            if (cNodeList.Item(counter).NodeType == System.Xml.XmlNodeType.Element)
            {
                //子ノードのローカル名を取得
                string str = cNodeList.Item(counter).LocalName;
                if (string.Equals(str, "Version"))
                {
                    m_Version = cNodeList.Item(counter).InnerText;
                    continue;
                }
                if (string.Equals(str, "Layer_Type"))
                {
                    m_LayerType = cNodeList.Item(counter).InnerText;
                    continue;
                }
                if (string.Equals(str, "BCA_Flag"))
                {
                    m_BCAFlag = cNodeList.Item(counter).InnerText;
                    continue;
                }
                if (string.Equals(str, "CP_Mode"))
                {
                    m_CPMode = cNodeList.Item(counter).InnerText;
                    continue;
                }
            }
        }
        return DWComp_ErrorCode.DWCOMP_SUCCESSFUL;
    }

    public DWComp_ErrorCode setCMFInfo(System.Xml.XmlNode pNode)
    {
        int counter;
        System.Xml.XmlNodeList cNodeList = pNode.ChildNodes;
        //子要素の個数を取得
        for (counter = 0; counter < cNodeList.Count; counter++)
        {
            //ノードタイプがXmlNodeType.Elementの場合、情報取得
            if (cNodeList.Item(counter).NodeType == System.Xml.XmlNodeType.Element)
            {
                //子ノードのローカル名を取得
                string str = cNodeList.Item(counter).LocalName;
                if (string.Equals(str, "BDROM_CMF"))
                {
                    m_BDCMF = cNodeList.Item(counter).InnerText;
                    continue;
                }
                if (string.Equals(str, "SONY_CMF"))
                {
                    m_SonyCMF = cNodeList.Item(counter).InnerText;
                    continue;
                }
                if (string.Equals(str, "BDP"))
                {
                    m_BDP = cNodeList.Item(counter).InnerText;
                    continue;
                }
                if (string.Equals(str, "SK"))
                {
                    m_SK = cNodeList.Item(counter).InnerText;
                    continue;
                }
            }
        }
        return DWComp_ErrorCode.DWCOMP_SUCCESSFUL;
    }

    public int OpenFiles()
    {
        try
        {
            m_src0Fs = new FileStream(m_srcPath, FileMode.Open, FileAccess.Read);
            m_src0Br = new BinaryReader(m_src0Fs);
            m_src0Len = m_src0Fs.Length;
        }
        catch (Exception e)
        {
            CloseFiles();
            return -1;
        }
        try
        {
            m_src1Fs = new FileStream(m_dstPath, FileMode.Open, FileAccess.Read);
            m_src1Br = new BinaryReader(m_src1Fs);
        }
        catch (Exception e)
        {
            CloseFiles();
            return -2;
        }
        return 0;
    }

    public void CloseFiles()
    {
        m_src0Len = 0;
        try
        {
            if (m_src0Br != null)
            {
                m_src0Br.Close();
                m_src0Br = null;
            }
            if (m_src0Fs != null)
            {
                m_src0Fs.Close();
                m_src0Fs = null;
            }
            if (m_src1Br != null)
            {
                m_src1Br.Close();
                m_src1Br = null;
            }
            if (m_src1Fs != null)
            {
                m_src1Fs.Close();
                m_src1Fs = null;
            }
        }
        catch (Exception e)
        {
        }
    }
    public int VerifyFiles(byte byLayer, byte progress)
    {
        byte[] buffer = new byte[1024 * 1024];
        byte[] buff2 = new byte[1024 * 1024];
        buffer.Initialize();
        buff2.Initialize();

        try
        {
            long size = m_src0Len;
            uint i, num = (uint)(size / (1024 * 1024)), cnt;
            cnt = 1;
            int wlen;
            if (size > 1024 * 1024)
            {
                wlen = 1024 * 1024;
            }
            else
            {
                wlen = (int)size;
            }

            while (size > 0)
            {
                if (m_prog.IsAborted() == true)
                {
                    return 0;
                }
                if (size < wlen)
                {
                    wlen = (int)size;
                }
                int rlen0 = m_src0Br.Read(buffer, 0, wlen);
                int rlen1 = m_src1Br.Read(buff2, 0, wlen);
                if (rlen0 != wlen || rlen1 != wlen)
                {
                    CloseFiles();
                    return 0;
                }
                for (i = 0; i < wlen; i++)
                {
                    if (buffer[i] != buff2[i])
                    {
                        CloseFiles();
                        return 0;
                    }
                }
                if (progress == 1)
                {
                    m_prog.ProgressNoticeFile(byLayer, cnt, num, m_srcPath);
                }
                cnt++;
                size -= wlen;
            }
            return 1;
        }

        catch (Exception e)
        {
            CloseFiles();
        }
        return 0;
    }

    // 大きいファイルにデータを追記した場合の比較
    public int VerifyAppendFiles(byte byLayer, byte progress, ulong offset)
    {
        byte[] buffer = new byte[1024 * 1024];
        byte[] buff2 = new byte[1024 * 1024];
        buffer.Initialize();
        buff2.Initialize();

        try
        {
            m_src1Fs.Seek((long)offset, System.IO.SeekOrigin.Begin);
            long size = m_src0Len;
            uint i, num = (uint)(size / (1024 * 1024)), cnt;
            cnt = 1;
            int wlen;
            if (size > 1024 * 1024)
            {
                wlen = 1024 * 1024;
            }
            else
            {
                wlen = (int)size;
            }

            while (size > 0)
            {
                if (m_prog.IsAborted() == true)
                {
                    return 0;
                }
                if (size < wlen)
                {
                    wlen = (int)size;
                }
                int rlen0 = m_src0Br.Read(buffer, 0, wlen);
                int rlen1 = m_src1Br.Read(buff2, 0, wlen);
                if (rlen0 != wlen || rlen1 != wlen)
                {
                    CloseFiles();
                    return 0;
                }
                for (i = 0; i < wlen; i++)
                {
                    if (buffer[i] != buff2[i])
                    {
                        CloseFiles();
                        return 0;
                    }
                }
                if (progress == 1)
                {
                    m_prog.ProgressNoticeFile(byLayer, cnt, num, m_srcPath);
                }
                cnt++;
                size -= wlen;
            }
            return 1;
        }

        catch (Exception e)
        {
            CloseFiles();
        }
        return 0;
    }


    public int OpenStreamFiles()
    {
        try
        {
            m_src0Fs = new FileStream(m_srcPath, FileMode.Open, FileAccess.Read);
            m_src0Sr = new StreamReader(m_src0Fs);
        }
        catch (Exception e)
        {
            CloseStreamFiles();
            return -1;
        }
        try
        {
            m_src1Fs = new FileStream(m_dstPath, FileMode.Open, FileAccess.Read);
            m_src1Sr = new StreamReader(m_src1Fs);
        }
        catch (Exception e)
        {
            CloseStreamFiles();
            return -2;
        }

        return 0;
    }
    public void CloseStreamFiles()
    {
        m_src0Len = 0;
        try
        {
            if (m_src0Sr != null)
            {
                m_src0Sr.Close();
                m_src0Sr = null;
            }
            if (m_src0Fs != null)
            {
                m_src0Fs.Close();
                m_src0Fs = null;
            }
            if (m_src1Sr != null)
            {
                m_src1Sr.Close();
                m_src1Sr = null;
            }
            if (m_src1Fs != null)
            {
                m_src1Fs.Close();
                m_src1Fs = null;
            }
        }
        catch (Exception e)
        {
        }
    }

    public int VerifyStreamFiles(byte byLayer, byte progress)
    {
        try
        {
            string s0;
            string s1;
            while (true)
            {
                if (m_prog.IsAborted() == true)
                {
                    return 0;
                }
                s0 = m_src0Sr.ReadLine();
                if (s0 == null)
                {
                    if (m_src1Sr.ReadLine() != null)
                    {
                        CloseStreamFiles();
                        return 0;
                    }
                    return 1;   //エンドオブファイル
                }
                s1 = m_src1Sr.ReadLine();
                if (string.Compare(s0, s1) != 0)
                {
                    CloseStreamFiles();
                    return 0;

                }
            }
        }

        catch (Exception e)
        {
            CloseStreamFiles();
        }
        return 0;
    }


    // 内部パラメータ等
    public string m_srcPath;                 // コンペア元ファイル
    public string m_dstPath;                 // コンペア先ファイル
    public string m_xmlPath;
    public string m_bdcmfPath;
    //20100819Add
    //MD5Sum情報追加
    public string	m_p0SourceImageFile;			//Layer0 Source_Image_File
    public string	m_p1SourceImageFile;			//Layer1 Source_Image_File
    public string	m_p0CPTBL;						//Layer0 CPTBLのMD5Sum
    public string	m_p1CPTBL;						//Layer1 CPTBLのMD5Sum
    public string	m_p0UCD;						//Layer0 UCDのMD5Sum
    public string	m_p1UCD;						//Layer1 UCDのMD5Sum
    public string	m_p0SKTBL;						//Layer0 SKTBLのMD5Sum
    public string	m_p1SKTBL;						//Layer1 SKTBLのMD5Sum
    //BD関連
    public string	m_pFAI;							//FAIのMD5Sum
    public string	m_pSourceOutputDirectory;		//SourceOutput後のDirが格納されているディレクトリ名（x:¥avcre_bd¥sony_jp¥）
    public string	m_pSourceDevice;				//SourceOutput後のDirが格納されているデバイス名
    public string	m_pBDDestinationName;			//DestinationOutput後のDir名（avcre_bd）
    public string	m_pBDDestinationDevice;			//DestinationOutput後のDirが格納されたデバイス名
    //ソニー関連
    //20100819Add end

    public string m_p0SonyDestinationName;      // destination output Layer0
    public string m_p1SonyDestinationName;      // destination output Layer1
    public string m_pSonyDestinationDevice;     // destination output device

    public bool m_bInvalidXML;

    public string m_Version;
    public string m_LayerType;
    public string m_BCAFlag;
    public string m_CPMode;
    public string m_BDCMF;
    public string m_SonyCMF;
    public string m_BDP;
    public string m_SK;
    public int m_layer;
    public FileStream m_src0Fs;      // ソースファイルストリーム（ファイル長取得可能）
    public BinaryReader m_src0Br;      // ソースバイナリリーダ
    public long m_src0Len;               // ファイル長

    public StreamReader m_src0Sr;        // ソースストリームリーダ　（ファイル長取得不可）

    public FileStream m_src1Fs;      // コピー先ストリーム（ファイル長取得可能）
    public BinaryReader m_src1Br;      // コピー先バイナリリーダ

    public StreamReader m_src1Sr;        // コピー先ストリームリーダ　（ファイル長取得不可）
    public CProgress m_prog;		// 進捗管理クラス
    public Boolean sonycmf;
    public Boolean bdcmf;
}

public partial class CCopyImage
{
    public CCopyImage()
    {
        m_srcPath = "";
        m_dstPath = "";
        m_xmlPath = "";
        m_srcLen = 0;
        m_srcFs = null;		//長さを持つデータ
        m_srcBr = null;		//長さを持つデータ
        m_dstFs = null;		//長さを持たないデータ
        m_dstBw = null;		//長さを持たないデータ
    }

    public void Init(string xmlPath, string bdcmfPath, CProgress prog)
    {
        m_xmlPath = xmlPath;
        m_bdcmfPath = bdcmfPath;
        m_prog = prog;
    }

    //XMLコールバック関数
    public void ValidationCallBack(object sender, System.Xml.Schema.ValidationEventArgs args)
    {
        m_bInvalidXML = true;
        string st = args.Message;
        System.Diagnostics.Debug.WriteLine(args.Message);
    }



    public DWComp_ErrorCode setBDDestinationInfo(System.Xml.XmlNode pNode)
    {
        int counter;
        System.Xml.XmlNodeList cNodeList = pNode.ChildNodes;
        //子要素の個数を取得
        for (counter = 0; counter < cNodeList.Count; counter++)
        {
            //ノードタイプがXmlNodeType.Elementの場合、情報取得
            if (cNodeList.Item(counter).NodeType == System.Xml.XmlNodeType.Element)
            {
                //子ノードのローカル名を取得
                string str = cNodeList.Item(counter).LocalName;
                if (string.Equals(str, "DIR"))
                {
                    m_pBDDestinationName = cNodeList.Item(counter).InnerText;
                    continue;
                }
                if (string.Equals(str, "Device"))
                {
                    m_pBDDestinationDevice = cNodeList.Item(counter).InnerText;
                    continue;
                }
            }
        }
        return DWComp_ErrorCode.DWCOMP_SUCCESSFUL;
    }

    public DWComp_ErrorCode setCPInfo(System.Xml.XmlNode pNode)
    {
        int counter;
        System.Xml.XmlNodeList cNodeList = pNode.ChildNodes;
        //子要素の個数を取得
        for (counter = 0; counter < cNodeList.Count; counter++)
        {
            //ノードタイプがXmlNodeType.Elementの場合、情報取得
            if (cNodeList.Item(counter).NodeType == System.Xml.XmlNodeType.Element)
            {
                //子ノードのローカル名を取得
                string str = cNodeList.Item(counter).LocalName;
                if (string.Equals(str, "Version"))
                {
                    m_Version = cNodeList.Item(counter).InnerText;
                    continue;
                }
                if (string.Equals(str, "Layer_Type"))
                {
                    m_LayerType = cNodeList.Item(counter).InnerText;
                    continue;
                }
                if (string.Equals(str, "BCA_Flag"))
                {
                    m_BCAFlag = cNodeList.Item(counter).InnerText;
                    continue;
                }
                if (string.Equals(str, "CP_Mode"))
                {
                    m_CPMode = cNodeList.Item(counter).InnerText;
                    continue;
                }
            }
        }
        return DWComp_ErrorCode.DWCOMP_SUCCESSFUL;
    }

    public DWComp_ErrorCode setCMFInfo(System.Xml.XmlNode pNode)
    {
        int counter;
        System.Xml.XmlNodeList cNodeList = pNode.ChildNodes;
        //子要素の個数を取得
        for (counter = 0; counter < cNodeList.Count; counter++)
        {
            //ノードタイプがXmlNodeType.Elementの場合、情報取得
            if (cNodeList.Item(counter).NodeType == System.Xml.XmlNodeType.Element)
            {
                //子ノードのローカル名を取得
                string str = cNodeList.Item(counter).LocalName;
                if (string.Equals(str, "BDROM_CMF"))
                {
                    m_BDCMF = cNodeList.Item(counter).InnerText;
                    continue;
                }
                if (string.Equals(str, "SONY_CMF"))
                {
                    m_SonyCMF = cNodeList.Item(counter).InnerText;
                    continue;
                }
                if (string.Equals(str, "BDP"))
                {
                    m_BDP = cNodeList.Item(counter).InnerText;
                    continue;
                }
                if (string.Equals(str, "SK"))
                {
                    m_SK = cNodeList.Item(counter).InnerText;
                    continue;
                }
            }
        }
        return DWComp_ErrorCode.DWCOMP_SUCCESSFUL;
    }

    public int OpenFiles()
    {
        try
        {
            m_srcFs = new FileStream(m_srcPath, FileMode.Open, FileAccess.Read);
            m_srcBr = new BinaryReader(m_srcFs);
            m_srcLen = m_srcFs.Length;
        }
        catch (Exception e)
        {
            CloseFiles();
            return -1;
        }
        try
        {
            m_dstFs = new FileStream(m_dstPath, FileMode.Create, FileAccess.Write);
            m_dstBw = new BinaryWriter(m_dstFs);
        }
        catch (Exception e)
        {
            CloseFiles();
            return -2;
        }
        if (CheckFreeSpace(m_srcFs, m_dstFs) == 0)
        {
            CloseFiles();
            return -3;
        }
        return 0;
    }

    public int OpenAppendFiles()
    {
        try
        {
            m_srcFs = new FileStream(m_srcPath, FileMode.Open, FileAccess.Read);
            m_srcBr = new BinaryReader(m_srcFs);
            m_srcLen = m_srcFs.Length;
        }
        catch (Exception e)
        {
            CloseFiles();
            return -1;
        }
        try
        {
            m_dstFs = new FileStream(m_dstPath, FileMode.Append, FileAccess.Write);
            m_dstBw = new BinaryWriter(m_dstFs);
        }
        catch (Exception e)
        {
            CloseFiles();
            return -2;
        }
        if (CheckFreeSpace(m_srcFs, m_dstFs) == 0)
        {
            CloseFiles();
            return -3;
        }
        return 0;
    }

    public void CloseFiles()
    {
        m_srcLen = 0;
        try
        {
            if (m_srcBr != null)
            {
                m_srcBr.Close();
                m_srcBr = null;
            }
            if (m_srcFs != null)
            {
                m_srcFs.Close();
                m_srcFs = null;
            }
            if (m_dstBw != null)
            {
                m_dstBw.Close();
                m_dstBw = null;
            }
            if (m_dstFs != null)
            {
                m_dstFs.Close();
                m_dstFs = null;
            }
        }
        catch (Exception e)
        {
        }
    }
    public int ReadWriteFiles(byte byLayer, byte progress)
    {
        byte[] buffer = new byte[1024 * 1024];
        buffer.Initialize();

        try
        {
            long size = m_srcLen;
            uint num = (uint)(size / (1024 * 1024)), cnt;
            cnt = 1;
            int wlen;
            if (size > 1024 * 1024)
            {
                wlen = 1024 * 1024;
            }
            else
            {
                wlen = (int)size;
            }

            while (size > 0)
            {
                if (m_prog.IsAborted() == true)
                {
                    return 0;
                }
                if (size < wlen)
                {
                    wlen = (int)size;
                }
                m_srcBr.Read(buffer, 0, wlen);
                m_dstBw.Write(buffer, 0, wlen);
                if (progress == 1)
                {
                    m_prog.ProgressNoticeFile(byLayer, cnt, num, m_srcPath);
                }
                cnt++;
                size -= wlen;
            }
            return 1;
        }

        catch (Exception e)
        {
            CloseFiles();
        }
        return 0;
    }


    public int OpenStreamFiles()
    {
        try
        {
            m_srcFs = new FileStream(m_srcPath, FileMode.Open, FileAccess.Read);
            m_srcSr = new StreamReader(m_srcFs);
            m_srcLen = m_srcFs.Length;
        }
        catch (Exception e)
        {
            CloseFiles();
            return -1;
        }
        try
        {
            m_dstFs = new FileStream(m_dstPath, FileMode.Create, FileAccess.Write);
            m_dstSw = new StreamWriter(m_dstFs);
        }
        catch (Exception e)
        {
            CloseFiles();
            return -2;
        }
        if (CheckFreeSpace(m_srcFs, m_dstFs) == 0)
        {
            return -3;
        }
        return 0;
    }
    public void CloseStreamFiles()
    {
        m_srcLen = 0;
        try
        {
            if (m_srcSr != null)
            {
                m_srcSr.Close();
                m_srcSr = null;
            }
            if (m_srcFs != null)
            {
                m_srcFs.Close();
                m_srcFs = null;
            }
            if (m_dstSw != null)
            {
                m_dstSw.Close();
                m_dstSw = null;
            }
            if (m_dstFs != null)
            {
                m_dstFs.Close();
                m_dstFs = null;
            }
        }
        catch (Exception e)
        {
        }
    }

    public int ReadWriteStreamFiles(byte byLayer, byte progress)
    {
        try
        {
            string s;
            while (true)
            {
                if (m_prog.IsAborted() == true)
                {
                    return 0;
                }
                s = m_srcSr.ReadLine();
                if (s == null)
                {
                    return 1;   //エンドオブファイル
                }
                m_dstSw.WriteLine(s);
            }
        }

        catch (Exception e)
        {
            CloseStreamFiles();
        }
        return 0;
    }


    // 内部パラメータ等
    public string m_srcPath;                 // コンペア元ファイルパス
    public string m_dstPath;                 // コンペア先ファイルパス
    public string m_xmlPath;
    public string m_bdcmfPath;

    //MD5Sum情報追加
    public string m_p0SourceImageFile;			//Layer0 Source_Image_File
    public string m_p1SourceImageFile;			//Layer1 Source_Image_File
    public string m_p0CPTBL;						//Layer0 CPTBLのMD5Sum
    public string m_p1CPTBL;						//Layer1 CPTBLのMD5Sum
    public string m_p0UCD;						//Layer0 UCDのMD5Sum
    public string m_p1UCD;						//Layer1 UCDのMD5Sum
    public string m_p0SKTBL;						//Layer0 SKTBLのMD5Sum
    public string m_p1SKTBL;						//Layer1 SKTBLのMD5Sum
    //BD関連
    public string m_pFAI;							//FAIのMD5Sum
    public string m_pSourceOutputDirectory;		//SourceOutput後のDirが格納されているディレクトリ名（x:¥avcre_bd¥sony_jp¥）
    public string m_pSourceDevice;				//SourceOutput後のDirが格納されているデバイス名
    public string m_pBDDestinationName;			//DestinationOutput後のDir名（avcre_bd）
    public string m_pBDDestinationDevice;			//DestinationOutput後のDirが格納されたデバイス名
    //ソニー関連
    //20100819Add end

    public string m_p0SonyDestinationName;      // destination output Layer0
    public string m_p1SonyDestinationName;      // destination output Layer1
    public string m_pSonyDestinationDevice;     // destination output device

    public bool   m_bInvalidXML;


    public string m_Version;
    public string m_LayerType;
    public string m_BCAFlag;
    public string m_CPMode;
    public string m_BDCMF;
    public string m_SonyCMF;
    public string m_BDP;
    public string m_SK;
    public int m_layer;

    public FileStream m_srcFs;      // ソースファイルストリーム（ファイル長取得可能）
    public BinaryReader m_srcBr;      // ソースバイナリリーダ
    public long m_srcLen;               // ファイル長

    public StreamReader m_srcSr;        // ソースストリームリーダ　（ファイル長取得不可）

    public FileStream m_dstFs;      // コピー先ストリーム（ファイル長取得可能）
    public BinaryWriter m_dstBw;      // コピー先バイナリライタ

    public StreamWriter m_dstSw;        // コピー先ストリームライタ　（ファイル長取得不可）
    public CProgress m_prog;		// 進捗管理クラス
    public Boolean sonycmf;
    public Boolean bdcmf;
}

public class CDWComp
{
    public const int FILE_PATH_NUM = 1;

    public enum FilePathIndex
    {
        FILE_PATH_INDEX_DW_DESCRIPTOR_XML = 0,
        FILE_PATH_INDEX_MAX = 1,
    }

    private CProcThread m_pProcClass;
    private CErrorDetail m_pErrorDetail;

    //20090623Add Start コンストラクタ
    public CDWComp()
    {
        m_pErrorDetail = new CErrorDetail();
    }
    //20090623Add End

	//BD11追加分
    public DWComp_ErrorCode Initialize()
    {
        if (null != m_pProcClass)
        {
            return DWComp_ErrorCode.DWCOMP_ERROR_ALREADY_INITIALIZE;
        }

        try
        {
            m_pProcClass = new CProcThread();
        }
        catch (Exception e)
        {
            m_pErrorDetail.SetError(DWComp_ErrorCode.DWCOMP_ERROR_FAIL_INITIALIZE);
            return DWComp_ErrorCode.DWCOMP_ERROR_FAIL_INITIALIZE;
        }
        return DWComp_ErrorCode.DWCOMP_SUCCESSFUL;
    }

    public DWComp_ErrorCode Termination()
    {
        if (null != m_pProcClass)
        {
            DWComp_ErrorCode sts = m_pProcClass.EndThread();
            if (sts != DWComp_ErrorCode.DWCOMP_SUCCESSFUL)
                return sts;
            m_pProcClass = null;
        }
        return DWComp_ErrorCode.DWCOMP_SUCCESSFUL;
    }

    // スレッドスタート
    public DWComp_ErrorCode StartThread()
    {
        if (null == m_pProcClass)
        {
            return DWComp_ErrorCode.DWCOMP_ERROR_NO_INITIALIZE;
        }

        return m_pProcClass.StartThread();
    }
    public DWComp_ErrorCode EndThread()
    {
        if (null == m_pProcClass)
        {
            return DWComp_ErrorCode.DWCOMP_ERROR_NO_INITIALIZE;
        }
        return m_pProcClass.EndThread();
    }



    /// <summary>
    /// ファイルパス設定メソッド
    /// </summary>
    /// <param name="pInputFile">ファイルパス配列の先頭ポインタ</param>
    /// <returns>エラーコード</returns>
    public DWComp_ErrorCode SetFilePath(string[] pInputFile)
    {
        if (null == m_pProcClass)
        {
            return DWComp_ErrorCode.DWCOMP_ERROR_NO_INITIALIZE;
        }

        return m_pProcClass.SetFilePath(pInputFile);
    }

    /// <summary>
    /// キャンセルメソッド
    /// </summary>
    /// <returns>エラーコード</returns>
    public DWComp_ErrorCode Cancel()
    {
        if (null == m_pProcClass)
        {
            return DWComp_ErrorCode.DWCOMP_ERROR_NO_INITIALIZE;
        }

        return m_pProcClass.Cancel();
    }

    public DWComp_ErrorCode Pause()
    {
        if (null == m_pProcClass)
        {
            return DWComp_ErrorCode.DWCOMP_ERROR_NO_INITIALIZE;
        }

        return m_pProcClass.Pause();
    }
    public DWComp_ErrorCode Resume()
    {
        if (null == m_pProcClass)
        {
            return DWComp_ErrorCode.DWCOMP_ERROR_NO_INITIALIZE;
        }
        return m_pProcClass.Resume();
    }


    //20090623Modify Start 引数誤り+追番・ファイル名取得メソッド
    public unsafe DWComp_ErrorCode GetProgress(string[] pName, ref float pProgress, ref DWComp_ErrorCode pSts, bool* seq)
	{
        if (null == m_pProcClass)
        {
            return DWComp_ErrorCode.DWCOMP_ERROR_NO_INITIALIZE;
        }
        return m_pProcClass.GetProgress(pName, ref pProgress, ref pSts, seq);
    }
    public DWComp_ErrorCode GetProgress(ref float pProgress , ref DWComp_ErrorCode pSts)
    {
        if (null == m_pProcClass)
        {
            return DWComp_ErrorCode.DWCOMP_ERROR_NO_INITIALIZE;
        }
        return m_pProcClass.GetProgress(ref pProgress, ref pSts);
    }


    //20090623Modify End 引数誤り+追番・ファイル名取得メソッド

    /// <summary>
    /// エラ－メッセージ取得メソッド
    /// </summary>
    /// <returns>エラーメッセージ</returns>
    public string GetLastError()
    {
        if (null == m_pProcClass)
        {
            return null;
        }
        return m_pProcClass.GetLastError();
    }


    // コピー処理
    public DWComp_ErrorCode CopyImage()
    {
        if (null == m_pProcClass)
        {
            return DWComp_ErrorCode.DWCOMP_ERROR_NO_INITIALIZE;
        }
        return m_pProcClass.CopyImage();
    }

    // 検証処理
    public DWComp_ErrorCode VerifyImage()
    {
        if (null == m_pProcClass)
        {
            return DWComp_ErrorCode.DWCOMP_ERROR_NO_INITIALIZE;
        }
        return m_pProcClass.VerifyImage();
    }

    // CMF_BD更新処理
    public DWComp_ErrorCode UpdateBDCMF()
    {
        if (null == m_pProcClass)
        {
            return DWComp_ErrorCode.DWCOMP_ERROR_NO_INITIALIZE;
        }

        return m_pProcClass.UpdateBDCMF();
    }
#if true
    void _DbgTrace(string s)
    {
    }
#endif
}

}	// DWComp

internal partial class Module
{
	[DllImport("Kernel32.dll", ExactSpelling = true, SetLastError = true)]
	public static extern unsafe int GetDiskFreeSpaceExA(
		sbyte* p0,
		_ULARGE_INTEGER* p1,
		_ULARGE_INTEGER* p2,
		_ULARGE_INTEGER* p3);

	[DllImport("Kernel32.dll", ExactSpelling = true, SetLastError = true)]
	public static extern unsafe int GetDiskFreeSpaceA(
		sbyte* p0,
		uint* p1,
		uint* p2,
		uint* p3,
		uint* p4);

	[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[System.Security.SuppressUnmanagedCodeSecurityAttribute()]
	public static extern unsafe HINSTANCE__* GetModuleHandleA(sbyte* p0);
}
