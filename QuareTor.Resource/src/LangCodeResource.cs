/*
 * Maps a fixed set of resource keys, each "LangCode." followed by three letters, to entries of the
 * LangCode.resources file, where each stored value is expected to start with a three-letter code
 * followed by a display name. The constructor hands the file name and the caller's path to the
 * ResourceAccesser base, and all three lookup methods read values through the base GetString. The
 * overriding GetString strips the first three characters to give the name, and GetLangkeyString
 * keeps only those three characters. ContainsLanguageCode walks LangCodeCollection, calling
 * GetLangkeyString on each key until one returns the requested code. The key constants and the
 * collection are declared separately, so a key takes part in ContainsLanguageCode only if it
 * appears in both.
 */
using System.Text;

namespace QuareTor.Resource {
    /// <summary>
    /// 
    /// language code resource (LangCode.resources)
    /// 
    /// </summary>
    public class LangCodeResource : ResourceAccesser {

        /// <summary>
        /// File name passed to the base constructor along with the caller's resource path. Because
        /// it is a private const, it is fixed at compile time, and every instance of this class
        /// names the same file. Only the path argument varies between instances.
        /// </summary>
        private const string m_langCodeResFileName = "LangCode.resources";

        /// <summary>
        /// Each key is "LangCode." followed by the same three letters that end the constant's name,
        /// so LangCodeKey_abk names the entry "LangCode.abk". These are public const fields, and C#
        /// copies their values into every assembly that references them. Changing a value here
        /// without rebuilding those assemblies leaves them looking up the old key. The key text
        /// only names the resource entry. The code that ContainsLanguageCode compares comes from
        /// the first three characters of the stored value, not from the key, so the two can differ
        /// without the class noticing.
        /// </summary>
        public const string LangCodeKey_abk = "LangCode.abk";
        public const string LangCodeKey_ace = "LangCode.ace";
        public const string LangCodeKey_ach = "LangCode.ach";
        public const string LangCodeKey_ada = "LangCode.ada";
        public const string LangCodeKey_aar = "LangCode.aar";
        public const string LangCodeKey_afh = "LangCode.afh";
        public const string LangCodeKey_afr = "LangCode.afr";
        public const string LangCodeKey_afa = "LangCode.afa";
        public const string LangCodeKey_aka = "LangCode.aka";
        public const string LangCodeKey_akk = "LangCode.akk";
        public const string LangCodeKey_alb = "LangCode.alb";
        public const string LangCodeKey_ale = "LangCode.ale";
        public const string LangCodeKey_alg = "LangCode.alg";
        /// <summary>
        /// The declarations are not in alphabetical order of their suffixes: tut sits between alg
        /// and amh. ContainsLanguageCode scans LangCodeCollection linearly from its first element.
        /// This order therefore changes only how many lookups run before a match, never whether one
        /// is found. Code that needs the keys sorted must sort them itself rather than rely on this
        /// sequence.
        /// </summary>
        public const string LangCodeKey_tut = "LangCode.tut";
        public const string LangCodeKey_amh = "LangCode.amh";
        public const string LangCodeKey_apa = "LangCode.apa";
        public const string LangCodeKey_ara = "LangCode.ara";
        public const string LangCodeKey_arc = "LangCode.arc";
        public const string LangCodeKey_arp = "LangCode.arp";
        public const string LangCodeKey_arn = "LangCode.arn";
        public const string LangCodeKey_arw = "LangCode.arw";
        public const string LangCodeKey_arm = "LangCode.arm";
        public const string LangCodeKey_art = "LangCode.art";
        public const string LangCodeKey_asm = "LangCode.asm";
        public const string LangCodeKey_ath = "LangCode.ath";
        public const string LangCodeKey_aus = "LangCode.aus";
        /// <summary>
        /// map follows aus and comes before ava, another break in alphabetical order. The
        /// collection repeats this position: counting from abk at index 0, this key is at index 26.
        /// A search for its stored code therefore reads 27 entries before it can succeed.
        /// </summary>
        public const string LangCodeKey_map = "LangCode.map";
        public const string LangCodeKey_ava = "LangCode.ava";
        public const string LangCodeKey_ave = "LangCode.ave";
        public const string LangCodeKey_awa = "LangCode.awa";
        public const string LangCodeKey_aym = "LangCode.aym";
        public const string LangCodeKey_aze = "LangCode.aze";
        public const string LangCodeKey_ban = "LangCode.ban";
        public const string LangCodeKey_bat = "LangCode.bat";
        public const string LangCodeKey_bal = "LangCode.bal";
        public const string LangCodeKey_bam = "LangCode.bam";
        public const string LangCodeKey_bai = "LangCode.bai";
        public const string LangCodeKey_bad = "LangCode.bad";
        public const string LangCodeKey_bnt = "LangCode.bnt";
        public const string LangCodeKey_bas = "LangCode.bas";
        public const string LangCodeKey_bak = "LangCode.bak";
        public const string LangCodeKey_baq = "LangCode.baq";
        public const string LangCodeKey_btk = "LangCode.btk";
        public const string LangCodeKey_bej = "LangCode.bej";
        public const string LangCodeKey_bel = "LangCode.bel";
        public const string LangCodeKey_bem = "LangCode.bem";
        public const string LangCodeKey_ben = "LangCode.ben";
        public const string LangCodeKey_ber = "LangCode.ber";
        public const string LangCodeKey_bho = "LangCode.bho";
        public const string LangCodeKey_bih = "LangCode.bih";
        public const string LangCodeKey_bik = "LangCode.bik";
        public const string LangCodeKey_bin = "LangCode.bin";
        public const string LangCodeKey_bis = "LangCode.bis";
        public const string LangCodeKey_bra = "LangCode.bra";
        public const string LangCodeKey_bre = "LangCode.bre";
        public const string LangCodeKey_bug = "LangCode.bug";
        public const string LangCodeKey_bul = "LangCode.bul";
        public const string LangCodeKey_bua = "LangCode.bua";
        public const string LangCodeKey_bur = "LangCode.bur";
        public const string LangCodeKey_cad = "LangCode.cad";
        public const string LangCodeKey_car = "LangCode.car";
        public const string LangCodeKey_cat = "LangCode.cat";
        public const string LangCodeKey_cau = "LangCode.cau";
        public const string LangCodeKey_ceb = "LangCode.ceb";
        public const string LangCodeKey_cel = "LangCode.cel";
        public const string LangCodeKey_cai = "LangCode.cai";
        public const string LangCodeKey_chg = "LangCode.chg";
        public const string LangCodeKey_cmc = "LangCode.cmc";
        public const string LangCodeKey_cha = "LangCode.cha";
        public const string LangCodeKey_che = "LangCode.che";
        public const string LangCodeKey_chr = "LangCode.chr";
        public const string LangCodeKey_chy = "LangCode.chy";
        public const string LangCodeKey_chb = "LangCode.chb";
        public const string LangCodeKey_chi = "LangCode.chi";
        public const string LangCodeKey_chn = "LangCode.chn";
        public const string LangCodeKey_chp = "LangCode.chp";
        public const string LangCodeKey_cho = "LangCode.cho";
        public const string LangCodeKey_chu = "LangCode.chu";
        public const string LangCodeKey_chk = "LangCode.chk";
        public const string LangCodeKey_chv = "LangCode.chv";
        public const string LangCodeKey_cop = "LangCode.cop";
        public const string LangCodeKey_cor = "LangCode.cor";
        public const string LangCodeKey_cos = "LangCode.cos";
        public const string LangCodeKey_cre = "LangCode.cre";
        /// <summary>
        /// mus sits after cre rather than among the other m keys. Its place in the collection,
        /// index 84, is what decides how early a scan reaches it.
        /// </summary>
        public const string LangCodeKey_mus = "LangCode.mus";
        public const string LangCodeKey_crp = "LangCode.crp";
        public const string LangCodeKey_cpe = "LangCode.cpe";
        public const string LangCodeKey_cpf = "LangCode.cpf";
        public const string LangCodeKey_cpp = "LangCode.cpp";
        public const string LangCodeKey_scr = "LangCode.scr";
        public const string LangCodeKey_cus = "LangCode.cus";
        public const string LangCodeKey_cze = "LangCode.cze";
        public const string LangCodeKey_dak = "LangCode.dak";
        public const string LangCodeKey_dan = "LangCode.dan";
        public const string LangCodeKey_day = "LangCode.day";
        public const string LangCodeKey_del = "LangCode.del";
        public const string LangCodeKey_din = "LangCode.din";
        public const string LangCodeKey_div = "LangCode.div";
        public const string LangCodeKey_doi = "LangCode.doi";
        public const string LangCodeKey_dgr = "LangCode.dgr";
        public const string LangCodeKey_dra = "LangCode.dra";
        public const string LangCodeKey_dua = "LangCode.dua";
        public const string LangCodeKey_dut = "LangCode.dut";
        public const string LangCodeKey_dum = "LangCode.dum";
        public const string LangCodeKey_dyu = "LangCode.dyu";
        public const string LangCodeKey_dzo = "LangCode.dzo";
        public const string LangCodeKey_efi = "LangCode.efi";
        public const string LangCodeKey_egy = "LangCode.egy";
        public const string LangCodeKey_eka = "LangCode.eka";
        public const string LangCodeKey_elx = "LangCode.elx";
        /// <summary>
        /// This key is at index 110 of LangCodeCollection, the same position as in this declaration
        /// list, which makes it a convenient case for tracing how many lookups ContainsLanguageCode
        /// performs.
        /// </summary>
        public const string LangCodeKey_eng = "LangCode.eng";
        public const string LangCodeKey_enm = "LangCode.enm";
        public const string LangCodeKey_ang = "LangCode.ang";
        public const string LangCodeKey_epo = "LangCode.epo";
        public const string LangCodeKey_est = "LangCode.est";
        public const string LangCodeKey_ewe = "LangCode.ewe";
        public const string LangCodeKey_ewo = "LangCode.ewo";
        public const string LangCodeKey_fan = "LangCode.fan";
        public const string LangCodeKey_fat = "LangCode.fat";
        public const string LangCodeKey_fao = "LangCode.fao";
        public const string LangCodeKey_fij = "LangCode.fij";
        public const string LangCodeKey_fin = "LangCode.fin";
        public const string LangCodeKey_fiu = "LangCode.fiu";
        public const string LangCodeKey_fon = "LangCode.fon";
        public const string LangCodeKey_fre = "LangCode.fre";
        public const string LangCodeKey_frm = "LangCode.frm";
        public const string LangCodeKey_fro = "LangCode.fro";
        public const string LangCodeKey_fry = "LangCode.fry";
        public const string LangCodeKey_fur = "LangCode.fur";
        public const string LangCodeKey_ful = "LangCode.ful";
        public const string LangCodeKey_gaa = "LangCode.gaa";
        public const string LangCodeKey_gla = "LangCode.gla";
        public const string LangCodeKey_glg = "LangCode.glg";
        /// <summary>
        /// lug follows glg. When a key is added, putting it at the matching spot in both this list
        /// and LangCodeCollection keeps the two sequences in step. The class itself never checks
        /// that they correspond.
        /// </summary>
        public const string LangCodeKey_lug = "LangCode.lug";
        public const string LangCodeKey_gay = "LangCode.gay";
        public const string LangCodeKey_gba = "LangCode.gba";
        public const string LangCodeKey_gez = "LangCode.gez";
        public const string LangCodeKey_geo = "LangCode.geo";
        public const string LangCodeKey_ger = "LangCode.ger";
        public const string LangCodeKey_gmh = "LangCode.gmh";
        public const string LangCodeKey_goh = "LangCode.goh";
        public const string LangCodeKey_gem = "LangCode.gem";
        public const string LangCodeKey_gil = "LangCode.gil";
        public const string LangCodeKey_gon = "LangCode.gon";
        public const string LangCodeKey_gor = "LangCode.gor";
        public const string LangCodeKey_got = "LangCode.got";
        public const string LangCodeKey_grb = "LangCode.grb";
        public const string LangCodeKey_grc = "LangCode.grc";
        public const string LangCodeKey_gre = "LangCode.gre";
        public const string LangCodeKey_grn = "LangCode.grn";
        public const string LangCodeKey_guj = "LangCode.guj";
        public const string LangCodeKey_gwi = "LangCode.gwi";
        public const string LangCodeKey_hai = "LangCode.hai";
        public const string LangCodeKey_hau = "LangCode.hau";
        public const string LangCodeKey_haw = "LangCode.haw";
        public const string LangCodeKey_heb = "LangCode.heb";
        public const string LangCodeKey_her = "LangCode.her";
        public const string LangCodeKey_hil = "LangCode.hil";
        public const string LangCodeKey_him = "LangCode.him";
        public const string LangCodeKey_hin = "LangCode.hin";
        public const string LangCodeKey_hmo = "LangCode.hmo";
        public const string LangCodeKey_hit = "LangCode.hit";
        public const string LangCodeKey_hmn = "LangCode.hmn";
        public const string LangCodeKey_hun = "LangCode.hun";
        public const string LangCodeKey_hup = "LangCode.hup";
        public const string LangCodeKey_iba = "LangCode.iba";
        public const string LangCodeKey_ice = "LangCode.ice";
        public const string LangCodeKey_ibo = "LangCode.ibo";
        public const string LangCodeKey_ijo = "LangCode.ijo";
        public const string LangCodeKey_ilo = "LangCode.ilo";
        public const string LangCodeKey_inc = "LangCode.inc";
        public const string LangCodeKey_ine = "LangCode.ine";
        public const string LangCodeKey_ind = "LangCode.ind";
        public const string LangCodeKey_ina = "LangCode.ina";
        public const string LangCodeKey_ile = "LangCode.ile";
        public const string LangCodeKey_iku = "LangCode.iku";
        public const string LangCodeKey_ipk = "LangCode.ipk";
        public const string LangCodeKey_ira = "LangCode.ira";
        /// <summary>
        /// gle, mga and sga follow ira and come before iro. As with the other out-of-order entries,
        /// moving them would not change any result, only the point at which a scan stops.
        /// </summary>
        public const string LangCodeKey_gle = "LangCode.gle";
        public const string LangCodeKey_mga = "LangCode.mga";
        public const string LangCodeKey_sga = "LangCode.sga";
        public const string LangCodeKey_iro = "LangCode.iro";
        public const string LangCodeKey_ita = "LangCode.ita";
        public const string LangCodeKey_jpn = "LangCode.jpn";
        public const string LangCodeKey_jav = "LangCode.jav";
        public const string LangCodeKey_jrb = "LangCode.jrb";
        public const string LangCodeKey_jpr = "LangCode.jpr";
        public const string LangCodeKey_kab = "LangCode.kab";
        public const string LangCodeKey_kac = "LangCode.kac";
        public const string LangCodeKey_kal = "LangCode.kal";
        public const string LangCodeKey_kam = "LangCode.kam";
        public const string LangCodeKey_kan = "LangCode.kan";
        public const string LangCodeKey_kau = "LangCode.kau";
        public const string LangCodeKey_kaa = "LangCode.kaa";
        public const string LangCodeKey_kar = "LangCode.kar";
        public const string LangCodeKey_kas = "LangCode.kas";
        public const string LangCodeKey_kaw = "LangCode.kaw";
        public const string LangCodeKey_kaz = "LangCode.kaz";
        public const string LangCodeKey_kha = "LangCode.kha";
        public const string LangCodeKey_khm = "LangCode.khm";
        public const string LangCodeKey_khi = "LangCode.khi";
        public const string LangCodeKey_kho = "LangCode.kho";
        public const string LangCodeKey_kik = "LangCode.kik";
        public const string LangCodeKey_kmb = "LangCode.kmb";
        public const string LangCodeKey_kin = "LangCode.kin";
        public const string LangCodeKey_kir = "LangCode.kir";
        public const string LangCodeKey_kom = "LangCode.kom";
        public const string LangCodeKey_kon = "LangCode.kon";
        public const string LangCodeKey_kok = "LangCode.kok";
        public const string LangCodeKey_kor = "LangCode.kor";
        public const string LangCodeKey_kos = "LangCode.kos";
        public const string LangCodeKey_kpe = "LangCode.kpe";
        public const string LangCodeKey_kro = "LangCode.kro";
        public const string LangCodeKey_kua = "LangCode.kua";
        public const string LangCodeKey_kum = "LangCode.kum";
        public const string LangCodeKey_kur = "LangCode.kur";
        public const string LangCodeKey_kru = "LangCode.kru";
        public const string LangCodeKey_kut = "LangCode.kut";
        public const string LangCodeKey_lad = "LangCode.lad";
        public const string LangCodeKey_lah = "LangCode.lah";
        public const string LangCodeKey_lam = "LangCode.lam";
        public const string LangCodeKey_lao = "LangCode.lao";
        public const string LangCodeKey_lat = "LangCode.lat";
        public const string LangCodeKey_lav = "LangCode.lav";
        public const string LangCodeKey_ltz = "LangCode.ltz";
        public const string LangCodeKey_lez = "LangCode.lez";
        public const string LangCodeKey_lin = "LangCode.lin";
        public const string LangCodeKey_lit = "LangCode.lit";
        public const string LangCodeKey_loz = "LangCode.loz";
        public const string LangCodeKey_lub = "LangCode.lub";
        public const string LangCodeKey_lua = "LangCode.lua";
        public const string LangCodeKey_lui = "LangCode.lui";
        public const string LangCodeKey_lun = "LangCode.lun";
        public const string LangCodeKey_luo = "LangCode.luo";
        public const string LangCodeKey_lus = "LangCode.lus";
        public const string LangCodeKey_mac = "LangCode.mac";
        public const string LangCodeKey_mad = "LangCode.mad";
        public const string LangCodeKey_mag = "LangCode.mag";
        public const string LangCodeKey_mai = "LangCode.mai";
        public const string LangCodeKey_mak = "LangCode.mak";
        public const string LangCodeKey_mlg = "LangCode.mlg";
        public const string LangCodeKey_may = "LangCode.may";
        public const string LangCodeKey_mal = "LangCode.mal";
        public const string LangCodeKey_mlt = "LangCode.mlt";
        public const string LangCodeKey_mdr = "LangCode.mdr";
        public const string LangCodeKey_man = "LangCode.man";
        public const string LangCodeKey_mni = "LangCode.mni";
        public const string LangCodeKey_mno = "LangCode.mno";
        /// <summary>
        /// glv sits between mno and mao, again outside alphabetical order, and the collection keeps
        /// the same placement.
        /// </summary>
        public const string LangCodeKey_glv = "LangCode.glv";
        public const string LangCodeKey_mao = "LangCode.mao";
        public const string LangCodeKey_mar = "LangCode.mar";
        /// <summary>
        /// chm follows mar instead of sitting with the other c keys; its collection index is 251.
        /// </summary>
        public const string LangCodeKey_chm = "LangCode.chm";
        public const string LangCodeKey_mah = "LangCode.mah";
        public const string LangCodeKey_mwr = "LangCode.mwr";
        public const string LangCodeKey_mas = "LangCode.mas";
        public const string LangCodeKey_myn = "LangCode.myn";
        public const string LangCodeKey_men = "LangCode.men";
        public const string LangCodeKey_mic = "LangCode.mic";
        public const string LangCodeKey_min = "LangCode.min";
        public const string LangCodeKey_mis = "LangCode.mis";
        public const string LangCodeKey_moh = "LangCode.moh";
        public const string LangCodeKey_mol = "LangCode.mol";
        public const string LangCodeKey_mkh = "LangCode.mkh";
        /// <summary>
        /// lol follows mkh; this order is repeated exactly in LangCodeCollection.
        /// </summary>
        public const string LangCodeKey_lol = "LangCode.lol";
        public const string LangCodeKey_mon = "LangCode.mon";
        public const string LangCodeKey_mos = "LangCode.mos";
        public const string LangCodeKey_mul = "LangCode.mul";
        public const string LangCodeKey_mun = "LangCode.mun";
        public const string LangCodeKey_nah = "LangCode.nah";
        public const string LangCodeKey_nau = "LangCode.nau";
        public const string LangCodeKey_nav = "LangCode.nav";
        public const string LangCodeKey_nde = "LangCode.nde";
        public const string LangCodeKey_nbl = "LangCode.nbl";
        public const string LangCodeKey_ndo = "LangCode.ndo";
        public const string LangCodeKey_nep = "LangCode.nep";
        public const string LangCodeKey_new = "LangCode.new";
        public const string LangCodeKey_nia = "LangCode.nia";
        public const string LangCodeKey_nic = "LangCode.nic";
        /// <summary>
        /// ssa follows nic rather than appearing among the s keys.
        /// </summary>
        public const string LangCodeKey_ssa = "LangCode.ssa";
        public const string LangCodeKey_niu = "LangCode.niu";
        public const string LangCodeKey_non = "LangCode.non";
        public const string LangCodeKey_nai = "LangCode.nai";
        public const string LangCodeKey_nor = "LangCode.nor";
        public const string LangCodeKey_nub = "LangCode.nub";
        public const string LangCodeKey_nym = "LangCode.nym";
        public const string LangCodeKey_nya = "LangCode.nya";
        public const string LangCodeKey_nyn = "LangCode.nyn";
        public const string LangCodeKey_nyo = "LangCode.nyo";
        public const string LangCodeKey_nzi = "LangCode.nzi";
        public const string LangCodeKey_oci = "LangCode.oci";
        public const string LangCodeKey_oji = "LangCode.oji";
        public const string LangCodeKey_ori = "LangCode.ori";
        public const string LangCodeKey_orm = "LangCode.orm";
        public const string LangCodeKey_osa = "LangCode.osa";
        public const string LangCodeKey_oss = "LangCode.oss";
        public const string LangCodeKey_oto = "LangCode.oto";
        public const string LangCodeKey_pal = "LangCode.pal";
        public const string LangCodeKey_pau = "LangCode.pau";
        public const string LangCodeKey_pli = "LangCode.pli";
        public const string LangCodeKey_pam = "LangCode.pam";
        public const string LangCodeKey_pag = "LangCode.pag";
        public const string LangCodeKey_pan = "LangCode.pan";
        public const string LangCodeKey_pap = "LangCode.pap";
        public const string LangCodeKey_paa = "LangCode.paa";
        public const string LangCodeKey_per = "LangCode.per";
        public const string LangCodeKey_peo = "LangCode.peo";
        public const string LangCodeKey_phi = "LangCode.phi";
        public const string LangCodeKey_phn = "LangCode.phn";
        public const string LangCodeKey_pon = "LangCode.pon";
        public const string LangCodeKey_pol = "LangCode.pol";
        public const string LangCodeKey_por = "LangCode.por";
        public const string LangCodeKey_pra = "LangCode.pra";
        public const string LangCodeKey_pro = "LangCode.pro";
        public const string LangCodeKey_pus = "LangCode.pus";
        public const string LangCodeKey_que = "LangCode.que";
        public const string LangCodeKey_roh = "LangCode.roh";
        public const string LangCodeKey_raj = "LangCode.raj";
        public const string LangCodeKey_rap = "LangCode.rap";
        public const string LangCodeKey_rar = "LangCode.rar";
        public const string LangCodeKey_roa = "LangCode.roa";
        public const string LangCodeKey_rum = "LangCode.rum";
        public const string LangCodeKey_rom = "LangCode.rom";
        public const string LangCodeKey_run = "LangCode.run";
        public const string LangCodeKey_rus = "LangCode.rus";
        public const string LangCodeKey_sal = "LangCode.sal";
        public const string LangCodeKey_sam = "LangCode.sam";
        public const string LangCodeKey_smi = "LangCode.smi";
        public const string LangCodeKey_smo = "LangCode.smo";
        public const string LangCodeKey_sad = "LangCode.sad";
        public const string LangCodeKey_sag = "LangCode.sag";
        public const string LangCodeKey_san = "LangCode.san";
        public const string LangCodeKey_sat = "LangCode.sat";
        public const string LangCodeKey_srd = "LangCode.srd";
        public const string LangCodeKey_sas = "LangCode.sas";
        public const string LangCodeKey_sco = "LangCode.sco";
        public const string LangCodeKey_sel = "LangCode.sel";
        public const string LangCodeKey_sem = "LangCode.sem";
        public const string LangCodeKey_scc = "LangCode.scc";
        public const string LangCodeKey_srr = "LangCode.srr";
        public const string LangCodeKey_shn = "LangCode.shn";
        public const string LangCodeKey_sna = "LangCode.sna";
        public const string LangCodeKey_sid = "LangCode.sid";
        /// <summary>
        /// bla follows sid, far from the other b keys, in both the declarations and the collection.
        /// </summary>
        public const string LangCodeKey_bla = "LangCode.bla";
        public const string LangCodeKey_snd = "LangCode.snd";
        public const string LangCodeKey_sin = "LangCode.sin";
        public const string LangCodeKey_sit = "LangCode.sit";
        public const string LangCodeKey_sio = "LangCode.sio";
        /// <summary>
        /// den follows sio, keeping the same relative position in the collection.
        /// </summary>
        public const string LangCodeKey_den = "LangCode.den";
        public const string LangCodeKey_sla = "LangCode.sla";
        public const string LangCodeKey_slo = "LangCode.slo";
        public const string LangCodeKey_slv = "LangCode.slv";
        public const string LangCodeKey_sog = "LangCode.sog";
        public const string LangCodeKey_som = "LangCode.som";
        public const string LangCodeKey_son = "LangCode.son";
        public const string LangCodeKey_snk = "LangCode.snk";
        /// <summary>
        /// wen follows snk, well before the other w keys.
        /// </summary>
        public const string LangCodeKey_wen = "LangCode.wen";
        public const string LangCodeKey_nso = "LangCode.nso";
        public const string LangCodeKey_sot = "LangCode.sot";
        public const string LangCodeKey_sai = "LangCode.sai";
        public const string LangCodeKey_spa = "LangCode.spa";
        public const string LangCodeKey_suk = "LangCode.suk";
        public const string LangCodeKey_sux = "LangCode.sux";
        public const string LangCodeKey_sun = "LangCode.sun";
        public const string LangCodeKey_sus = "LangCode.sus";
        public const string LangCodeKey_swa = "LangCode.swa";
        public const string LangCodeKey_ssw = "LangCode.ssw";
        public const string LangCodeKey_swe = "LangCode.swe";
        public const string LangCodeKey_syr = "LangCode.syr";
        public const string LangCodeKey_tgl = "LangCode.tgl";
        public const string LangCodeKey_tah = "LangCode.tah";
        public const string LangCodeKey_tai = "LangCode.tai";
        public const string LangCodeKey_tgk = "LangCode.tgk";
        public const string LangCodeKey_tmh = "LangCode.tmh";
        public const string LangCodeKey_tam = "LangCode.tam";
        public const string LangCodeKey_tat = "LangCode.tat";
        public const string LangCodeKey_tel = "LangCode.tel";
        public const string LangCodeKey_ter = "LangCode.ter";
        public const string LangCodeKey_tet = "LangCode.tet";
        public const string LangCodeKey_tha = "LangCode.tha";
        public const string LangCodeKey_tib = "LangCode.tib";
        public const string LangCodeKey_tig = "LangCode.tig";
        public const string LangCodeKey_tir = "LangCode.tir";
        public const string LangCodeKey_tem = "LangCode.tem";
        public const string LangCodeKey_tiv = "LangCode.tiv";
        public const string LangCodeKey_tli = "LangCode.tli";
        public const string LangCodeKey_tpi = "LangCode.tpi";
        public const string LangCodeKey_tkl = "LangCode.tkl";
        public const string LangCodeKey_tog = "LangCode.tog";
        public const string LangCodeKey_ton = "LangCode.ton";
        public const string LangCodeKey_tsi = "LangCode.tsi";
        public const string LangCodeKey_tso = "LangCode.tso";
        public const string LangCodeKey_tsn = "LangCode.tsn";
        public const string LangCodeKey_tum = "LangCode.tum";
        public const string LangCodeKey_tur = "LangCode.tur";
        /// <summary>
        /// ota follows tur rather than sitting among the o keys.
        /// </summary>
        public const string LangCodeKey_ota = "LangCode.ota";
        public const string LangCodeKey_tuk = "LangCode.tuk";
        public const string LangCodeKey_tvl = "LangCode.tvl";
        public const string LangCodeKey_tyv = "LangCode.tyv";
        public const string LangCodeKey_twi = "LangCode.twi";
        public const string LangCodeKey_uga = "LangCode.uga";
        public const string LangCodeKey_uig = "LangCode.uig";
        public const string LangCodeKey_ukr = "LangCode.ukr";
        public const string LangCodeKey_umb = "LangCode.umb";
        public const string LangCodeKey_und = "LangCode.und";
        public const string LangCodeKey_urd = "LangCode.urd";
        public const string LangCodeKey_uzb = "LangCode.uzb";
        public const string LangCodeKey_vai = "LangCode.vai";
        public const string LangCodeKey_ven = "LangCode.ven";
        public const string LangCodeKey_vie = "LangCode.vie";
        public const string LangCodeKey_vol = "LangCode.vol";
        public const string LangCodeKey_vot = "LangCode.vot";
        public const string LangCodeKey_wak = "LangCode.wak";
        public const string LangCodeKey_wal = "LangCode.wal";
        public const string LangCodeKey_war = "LangCode.war";
        public const string LangCodeKey_was = "LangCode.was";
        public const string LangCodeKey_wel = "LangCode.wel";
        public const string LangCodeKey_wol = "LangCode.wol";
        public const string LangCodeKey_xho = "LangCode.xho";
        /// <summary>
        /// sah follows xho, out of alphabetical order like the entries above.
        /// </summary>
        public const string LangCodeKey_sah = "LangCode.sah";
        public const string LangCodeKey_yao = "LangCode.yao";
        public const string LangCodeKey_yap = "LangCode.yap";
        public const string LangCodeKey_yid = "LangCode.yid";
        public const string LangCodeKey_yor = "LangCode.yor";
        public const string LangCodeKey_ypk = "LangCode.ypk";
        public const string LangCodeKey_znd = "LangCode.znd";
        public const string LangCodeKey_zap = "LangCode.zap";
        public const string LangCodeKey_zen = "LangCode.zen";
        public const string LangCodeKey_zha = "LangCode.zha";
        public const string LangCodeKey_zul = "LangCode.zul";
        public const string LangCodeKey_zun = "LangCode.zun";
        /// <summary>
        /// From here to the end, the keys restart at bos and run bos, mnc, nds, nno, nob, sgn, sme.
        /// They are appended after zun rather than merged into the earlier run, and the collection
        /// ends with the same seven keys in the same order.
        /// </summary>
        public const string LangCodeKey_bos = "LangCode.bos";
        public const string LangCodeKey_mnc = "LangCode.mnc";
        public const string LangCodeKey_nds = "LangCode.nds";
        public const string LangCodeKey_nno = "LangCode.nno";
        public const string LangCodeKey_nob = "LangCode.nob";
        public const string LangCodeKey_sgn = "LangCode.sgn";
        /// <summary>
        /// Last key constant, and the final element of LangCodeCollection at index 436.
        /// </summary>
        public const string LangCodeKey_sme = "LangCode.sme";

        /// <summary>
        /// Holds the 437 key constants declared above, in their declaration order, one entry per
        /// constant. It is a public field that is neither static nor readonly, so each instance
        /// builds its own array, and any caller can replace the array or overwrite its elements.
        /// ContainsLanguageCode reads whatever the field holds at call time, and setting it to null
        /// makes its foreach throw NullReferenceException. A key that is declared but left out of
        /// this array can still be read with GetString, but ContainsLanguageCode will never find
        /// its code.
        /// </summary>
        public string[] LangCodeCollection = {LangCodeKey_abk, LangCodeKey_ace,
        LangCodeKey_ach, LangCodeKey_ada, LangCodeKey_aar, LangCodeKey_afh,
        LangCodeKey_afr, LangCodeKey_afa, LangCodeKey_aka, LangCodeKey_akk,
        LangCodeKey_alb, LangCodeKey_ale, LangCodeKey_alg, LangCodeKey_tut,
        LangCodeKey_amh, LangCodeKey_apa, LangCodeKey_ara, LangCodeKey_arc,
        LangCodeKey_arp, LangCodeKey_arn, LangCodeKey_arw, LangCodeKey_arm,
        LangCodeKey_art, LangCodeKey_asm, LangCodeKey_ath, LangCodeKey_aus, 
        LangCodeKey_map, LangCodeKey_ava, LangCodeKey_ave, LangCodeKey_awa, 
        LangCodeKey_aym, LangCodeKey_aze, LangCodeKey_ban, LangCodeKey_bat, 
        LangCodeKey_bal, LangCodeKey_bam, LangCodeKey_bai, LangCodeKey_bad, 
        LangCodeKey_bnt, LangCodeKey_bas, LangCodeKey_bak, LangCodeKey_baq, 
        LangCodeKey_btk, LangCodeKey_bej, LangCodeKey_bel, LangCodeKey_bem, 
        LangCodeKey_ben, LangCodeKey_ber, LangCodeKey_bho, LangCodeKey_bih, 
        LangCodeKey_bik, LangCodeKey_bin, LangCodeKey_bis, LangCodeKey_bra, 
        LangCodeKey_bre, LangCodeKey_bug, LangCodeKey_bul, LangCodeKey_bua, 
        LangCodeKey_bur, LangCodeKey_cad, LangCodeKey_car, LangCodeKey_cat, 
        LangCodeKey_cau, LangCodeKey_ceb, LangCodeKey_cel, LangCodeKey_cai, 
        LangCodeKey_chg, LangCodeKey_cmc, LangCodeKey_cha, LangCodeKey_che, 
        LangCodeKey_chr, LangCodeKey_chy, LangCodeKey_chb, LangCodeKey_chi, 
        LangCodeKey_chn, LangCodeKey_chp, LangCodeKey_cho, LangCodeKey_chu, 
        LangCodeKey_chk, LangCodeKey_chv, LangCodeKey_cop, LangCodeKey_cor, 
        LangCodeKey_cos, LangCodeKey_cre, LangCodeKey_mus, LangCodeKey_crp, 
        LangCodeKey_cpe, LangCodeKey_cpf, LangCodeKey_cpp, LangCodeKey_scr, 
        LangCodeKey_cus, LangCodeKey_cze, LangCodeKey_dak, LangCodeKey_dan, 
        LangCodeKey_day, LangCodeKey_del, LangCodeKey_din, LangCodeKey_div,
        LangCodeKey_doi, LangCodeKey_dgr, LangCodeKey_dra, LangCodeKey_dua,
        LangCodeKey_dut, LangCodeKey_dum, LangCodeKey_dyu, LangCodeKey_dzo,
        LangCodeKey_efi, LangCodeKey_egy, LangCodeKey_eka, LangCodeKey_elx,
        LangCodeKey_eng, LangCodeKey_enm, LangCodeKey_ang, LangCodeKey_epo,
        LangCodeKey_est, LangCodeKey_ewe, LangCodeKey_ewo, LangCodeKey_fan,
        LangCodeKey_fat, LangCodeKey_fao, LangCodeKey_fij, LangCodeKey_fin,
        LangCodeKey_fiu, LangCodeKey_fon, LangCodeKey_fre, LangCodeKey_frm,
        LangCodeKey_fro, LangCodeKey_fry, LangCodeKey_fur, LangCodeKey_ful,
        LangCodeKey_gaa, LangCodeKey_gla, LangCodeKey_glg, LangCodeKey_lug,
        LangCodeKey_gay, LangCodeKey_gba, LangCodeKey_gez, LangCodeKey_geo,
        LangCodeKey_ger, LangCodeKey_gmh, LangCodeKey_goh, LangCodeKey_gem,
        LangCodeKey_gil, LangCodeKey_gon, LangCodeKey_gor, LangCodeKey_got,
        LangCodeKey_grb, LangCodeKey_grc, LangCodeKey_gre, LangCodeKey_grn,
        LangCodeKey_guj, LangCodeKey_gwi, LangCodeKey_hai, LangCodeKey_hau,
        LangCodeKey_haw, LangCodeKey_heb, LangCodeKey_her, LangCodeKey_hil,
        LangCodeKey_him, LangCodeKey_hin, LangCodeKey_hmo, LangCodeKey_hit,
        LangCodeKey_hmn, LangCodeKey_hun, LangCodeKey_hup, LangCodeKey_iba,
        LangCodeKey_ice, LangCodeKey_ibo, LangCodeKey_ijo, LangCodeKey_ilo,
        LangCodeKey_inc, LangCodeKey_ine, LangCodeKey_ind, LangCodeKey_ina,
        LangCodeKey_ile, LangCodeKey_iku, LangCodeKey_ipk, LangCodeKey_ira,
        LangCodeKey_gle, LangCodeKey_mga, LangCodeKey_sga, LangCodeKey_iro,
        LangCodeKey_ita, LangCodeKey_jpn, LangCodeKey_jav, LangCodeKey_jrb,
        LangCodeKey_jpr, LangCodeKey_kab, LangCodeKey_kac, LangCodeKey_kal,
        LangCodeKey_kam, LangCodeKey_kan, LangCodeKey_kau, LangCodeKey_kaa,
        LangCodeKey_kar, LangCodeKey_kas, LangCodeKey_kaw, LangCodeKey_kaz,
        LangCodeKey_kha, LangCodeKey_khm, LangCodeKey_khi, LangCodeKey_kho,
        LangCodeKey_kik, LangCodeKey_kmb, LangCodeKey_kin, LangCodeKey_kir,
        LangCodeKey_kom, LangCodeKey_kon, LangCodeKey_kok, LangCodeKey_kor,
        LangCodeKey_kos, LangCodeKey_kpe, LangCodeKey_kro, LangCodeKey_kua,
        LangCodeKey_kum, LangCodeKey_kur, LangCodeKey_kru, LangCodeKey_kut,
        LangCodeKey_lad, LangCodeKey_lah, LangCodeKey_lam, LangCodeKey_lao,
        LangCodeKey_lat, LangCodeKey_lav, LangCodeKey_ltz, LangCodeKey_lez,
        LangCodeKey_lin, LangCodeKey_lit, LangCodeKey_loz, LangCodeKey_lub,
        LangCodeKey_lua, LangCodeKey_lui, LangCodeKey_lun, LangCodeKey_luo,
        LangCodeKey_lus, LangCodeKey_mac, LangCodeKey_mad, LangCodeKey_mag,
        LangCodeKey_mai, LangCodeKey_mak, LangCodeKey_mlg, LangCodeKey_may,
        LangCodeKey_mal, LangCodeKey_mlt, LangCodeKey_mdr, LangCodeKey_man,
        LangCodeKey_mni, LangCodeKey_mno, LangCodeKey_glv, LangCodeKey_mao,
        LangCodeKey_mar, LangCodeKey_chm, LangCodeKey_mah, LangCodeKey_mwr,
        LangCodeKey_mas, LangCodeKey_myn, LangCodeKey_men, LangCodeKey_mic,
        LangCodeKey_min, LangCodeKey_mis, LangCodeKey_moh, LangCodeKey_mol,
        LangCodeKey_mkh, LangCodeKey_lol, LangCodeKey_mon, LangCodeKey_mos,
        LangCodeKey_mul, LangCodeKey_mun, LangCodeKey_nah, LangCodeKey_nau,
        LangCodeKey_nav, LangCodeKey_nde, LangCodeKey_nbl, LangCodeKey_ndo,
        LangCodeKey_nep, LangCodeKey_new, LangCodeKey_nia, LangCodeKey_nic,
        LangCodeKey_ssa, LangCodeKey_niu, LangCodeKey_non, LangCodeKey_nai,
        LangCodeKey_nor, LangCodeKey_nub, LangCodeKey_nym, LangCodeKey_nya,
        LangCodeKey_nyn, LangCodeKey_nyo, LangCodeKey_nzi, LangCodeKey_oci,
        LangCodeKey_oji, LangCodeKey_ori, LangCodeKey_orm, LangCodeKey_osa,
        LangCodeKey_oss, LangCodeKey_oto, LangCodeKey_pal, LangCodeKey_pau,
        LangCodeKey_pli, LangCodeKey_pam, LangCodeKey_pag, LangCodeKey_pan,
        LangCodeKey_pap, LangCodeKey_paa, LangCodeKey_per, LangCodeKey_peo,
        LangCodeKey_phi, LangCodeKey_phn, LangCodeKey_pon, LangCodeKey_pol,
        LangCodeKey_por, LangCodeKey_pra, LangCodeKey_pro, LangCodeKey_pus,
        LangCodeKey_que, LangCodeKey_roh, LangCodeKey_raj, LangCodeKey_rap,
        LangCodeKey_rar, LangCodeKey_roa, LangCodeKey_rum, LangCodeKey_rom,
        LangCodeKey_run, LangCodeKey_rus, LangCodeKey_sal, LangCodeKey_sam,
        LangCodeKey_smi, LangCodeKey_smo, LangCodeKey_sad, LangCodeKey_sag,
        LangCodeKey_san, LangCodeKey_sat, LangCodeKey_srd, LangCodeKey_sas,
        LangCodeKey_sco, LangCodeKey_sel, LangCodeKey_sem, LangCodeKey_scc,
        LangCodeKey_srr, LangCodeKey_shn, LangCodeKey_sna, LangCodeKey_sid,
        LangCodeKey_bla, LangCodeKey_snd, LangCodeKey_sin, LangCodeKey_sit,
        LangCodeKey_sio, LangCodeKey_den, LangCodeKey_sla, LangCodeKey_slo,
        LangCodeKey_slv, LangCodeKey_sog, LangCodeKey_som, LangCodeKey_son,
        LangCodeKey_snk, LangCodeKey_wen, LangCodeKey_nso, LangCodeKey_sot,
        LangCodeKey_sai, LangCodeKey_spa, LangCodeKey_suk, LangCodeKey_sux,
        LangCodeKey_sun, LangCodeKey_sus, LangCodeKey_swa, LangCodeKey_ssw,
        LangCodeKey_swe, LangCodeKey_syr, LangCodeKey_tgl, LangCodeKey_tah,
        LangCodeKey_tai, LangCodeKey_tgk, LangCodeKey_tmh, LangCodeKey_tam,
        LangCodeKey_tat, LangCodeKey_tel, LangCodeKey_ter, LangCodeKey_tet,
        LangCodeKey_tha, LangCodeKey_tib, LangCodeKey_tig, LangCodeKey_tir,
        LangCodeKey_tem, LangCodeKey_tiv, LangCodeKey_tli, LangCodeKey_tpi,
        LangCodeKey_tkl, LangCodeKey_tog, LangCodeKey_ton, LangCodeKey_tsi,
        LangCodeKey_tso, LangCodeKey_tsn, LangCodeKey_tum, LangCodeKey_tur,
        LangCodeKey_ota, LangCodeKey_tuk, LangCodeKey_tvl, LangCodeKey_tyv,
        LangCodeKey_twi, LangCodeKey_uga, LangCodeKey_uig, LangCodeKey_ukr,
        LangCodeKey_umb, LangCodeKey_und, LangCodeKey_urd, LangCodeKey_uzb,
        LangCodeKey_vai, LangCodeKey_ven, LangCodeKey_vie, LangCodeKey_vol,
        LangCodeKey_vot, LangCodeKey_wak, LangCodeKey_wal, LangCodeKey_war,
        LangCodeKey_was, LangCodeKey_wel, LangCodeKey_wol, LangCodeKey_xho,
        LangCodeKey_sah, LangCodeKey_yao, LangCodeKey_yap, LangCodeKey_yid,
        LangCodeKey_yor, LangCodeKey_ypk, LangCodeKey_znd, LangCodeKey_zap,
        LangCodeKey_zen, LangCodeKey_zha, LangCodeKey_zul, LangCodeKey_zun,
        LangCodeKey_bos, LangCodeKey_mnc, LangCodeKey_nds, LangCodeKey_nno,
        LangCodeKey_nob, LangCodeKey_sgn, LangCodeKey_sme};

        /// <summary>
        /// Passes the caller's resPath together with the fixed file name to ResourceAccesser. The
        /// body adds nothing, so how the path and name are combined, and when the file is read, are
        /// left entirely to the base constructor.
        /// </summary>
        public LangCodeResource(string resPath) :
            base(resPath, m_langCodeResFileName) { 
        }

        /// <summary>
        /// returns the resource value without its first 3 characters
        /// (the iso-639-2 code), ex) "English"
        /// </summary>
        /// <param name="key">LangCodeKey_XXX ex) LangCodeKey_eng</param>
        /// <returns></returns>
        public override string GetString(string key) {

            // Calls base.GetString explicitly, so this override does not call itself recursively.
            // The raw value it receives is expected to begin with the three-letter code.
            string str = base.GetString(key);

            // Drops the first three characters: a stored value of "engEnglish" yields "English". A
            // value of exactly three characters yields an empty string, and a shorter one makes
            // Substring throw ArgumentOutOfRangeException. Because this method overrides the base
            // GetString, calls made through a ResourceAccesser reference to this object also
            // receive the trimmed name.
            return str.Substring(3);//returns the language name
        }

        /// <summary>
        /// Returns only the code part of an entry's value, as the counterpart of GetString.
        /// ContainsLanguageCode calls it once for each key it visits.
        /// </summary>
        public string GetLangkeyString(string key) {

            // This must be base.GetString, not GetString. The override would already have removed
            // the code, so Substring(0, 3) would return the first three letters of the name, for
            // example "Eng" from "English". ContainsLanguageCode would then compare against those
            // letters instead of the code.
            string str = base.GetString(key);

            // Takes the characters at positions 0 to 2, so "engEnglish" gives "eng". A value
            // shorter than three characters throws ArgumentOutOfRangeException rather than
            // returning a shorter code.
            return str.Substring(0, 3);//returns the 3-letter code
        }

        /// <summary>
        /// Tells whether langCode equals the code stored at the start of any entry listed in
        /// LangCodeCollection. It reads one resource value per key it visits and stops at the first
        /// match. A call therefore costs between one lookup and one lookup per collection element,
        /// and no result is kept between calls.
        /// </summary>
        public bool ContainsLanguageCode(string langCode) {

            // Visits keys in array order, so the index of the matching key sets the number of
            // lookups. Duplicated codes in different entries make no difference to the result,
            // because the first match already returns true.
            foreach ( string key in LangCodeCollection ) {

                // Each iteration reads the entry afresh through GetLangkeyString. An entry whose
                // value is shorter than three characters throws out of the loop, so the method
                // ends with an exception instead of returning false, even if a later key would
                // have matched.
                string LngCode = GetLangkeyString(key);

                // String == compares ordinally and case-sensitively, so "ENG" does not match a
                // stored "eng". A null langCode never equals the non-null strings Substring
                // returns, so it runs through every key and ends with false. If LangCodeKey_eng's
                // value starts with "eng", a call with "eng" makes 111 lookups, because that key
                // is at index 110.
                if ( langCode == LngCode )
                    return true;
            }

            // Reached only after every key in the collection was read without a match. For
            // example, "xyz" reaches this line after 437 lookups when no stored value begins with
            // it.
            return false;
        }
    }

}
