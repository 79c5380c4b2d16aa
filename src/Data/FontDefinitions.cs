/*
 * Holds three bitmap font descriptions as constant XML strings. Each names one 256x256 bitmap and
 * lists the glyphs cut from it. Every glyph entry gives its character, its Unicode code point in
 * hex, a bm value of 0 (the id of the only bitmap entry), its pixel origin and size on that sheet,
 * and aw and lsb values. The class has no methods or state; the constants are plain data. Any edit
 * must keep each string well-formed XML with single-quoted attributes. Origins must also stay
 * consistent with the cell sizes, since the next glyph's position is laid out from them.
 */
namespace FTD.Data
{
	/// <summary>
	/// Defines the XML of fonts to drive BitmapFont
	/// </summary>
	public sealed class FontDefinitions
    {
		public const string MainFont =
@"<?xml version='1.0' encoding='UTF-8' ?>
<font base='17' height='21'>
<bitmaps>
<bitmap id='0' name='mainfont-0.png' size='256x256' />
</bitmaps>
<glyphs>
<glyph ch=' ' code='0020' bm='0' origin='0,0' size='0x0' aw='12' lsb='0' />
<glyph ch='!' code='0021' bm='0' origin='0,0' size='13x21' aw='12' lsb='0' />
<glyph ch='&quot;' code='0022' bm='0' origin='13,0' size='13x21' aw='12' lsb='0' />
<glyph ch='#' code='0023' bm='0' origin='26,0' size='13x21' aw='12' lsb='0' />
<glyph ch='$' code='0024' bm='0' origin='39,0' size='13x21' aw='12' lsb='0' />
<glyph ch='%' code='0025' bm='0' origin='52,0' size='13x21' aw='12' lsb='0' />
<glyph ch='&amp;' code='0026' bm='0' origin='65,0' size='13x21' aw='12' lsb='0' />
<glyph ch='&#39;' code='0027' bm='0' origin='78,0' size='13x21' aw='12' lsb='0' />
<glyph ch='(' code='0028' bm='0' origin='91,0' size='13x21' aw='12' lsb='0' />
<glyph ch=')' code='0029' bm='0' origin='104,0' size='13x21' aw='12' lsb='0' />
<glyph ch='*' code='002a' bm='0' origin='117,0' size='13x21' aw='12' lsb='0' />
<glyph ch='+' code='002b' bm='0' origin='130,0' size='13x21' aw='12' lsb='0' />
<glyph ch=',' code='002c' bm='0' origin='143,0' size='13x21' aw='12' lsb='0' />
<glyph ch='-' code='002d' bm='0' origin='156,0' size='13x21' aw='12' lsb='0' />
<glyph ch='.' code='002e' bm='0' origin='169,0' size='13x21' aw='12' lsb='0' />
<glyph ch='/' code='002f' bm='0' origin='182,0' size='13x21' aw='12' lsb='0' />
<glyph ch='0' code='0030' bm='0' origin='195,0' size='13x21' aw='12' lsb='0' />
<glyph ch='1' code='0031' bm='0' origin='208,0' size='13x21' aw='12' lsb='0' />
<glyph ch='2' code='0032' bm='0' origin='221,0' size='13x21' aw='12' lsb='0' />
<glyph ch='3' code='0033' bm='0' origin='234,0' size='13x21' aw='12' lsb='0' />
<glyph ch='4' code='0034' bm='0' origin='0,21' size='13x21' aw='12' lsb='0' />
<glyph ch='5' code='0035' bm='0' origin='13,21' size='13x21' aw='12' lsb='0' />
<glyph ch='6' code='0036' bm='0' origin='26,21' size='13x21' aw='12' lsb='0' />
<glyph ch='7' code='0037' bm='0' origin='39,21' size='13x21' aw='12' lsb='0' />
<glyph ch='8' code='0038' bm='0' origin='52,21' size='13x21' aw='12' lsb='0' />
<glyph ch='9' code='0039' bm='0' origin='65,21' size='13x21' aw='12' lsb='0' />
<glyph ch=':' code='003a' bm='0' origin='78,21' size='13x21' aw='12' lsb='0' />
<glyph ch=';' code='003b' bm='0' origin='91,21' size='13x21' aw='12' lsb='0' />
<glyph ch='&lt;' code='003c' bm='0' origin='104,21' size='13x21' aw='12' lsb='0' />
<glyph ch='=' code='003d' bm='0' origin='117,21' size='13x21' aw='12' lsb='0' />
<glyph ch='&gt;' code='003e' bm='0' origin='130,21' size='13x21' aw='12' lsb='0' />
<glyph ch='?' code='003f' bm='0' origin='143,21' size='13x21' aw='12' lsb='0' />
<glyph ch='@' code='0040' bm='0' origin='156,21' size='13x21' aw='12' lsb='0' />
<glyph ch='A' code='0041' bm='0' origin='169,21' size='13x21' aw='12' lsb='0' />
<glyph ch='B' code='0042' bm='0' origin='182,21' size='13x21' aw='12' lsb='0' />
<glyph ch='C' code='0043' bm='0' origin='195,21' size='13x21' aw='12' lsb='0' />
<glyph ch='D' code='0044' bm='0' origin='208,21' size='13x21' aw='12' lsb='0' />
<glyph ch='E' code='0045' bm='0' origin='221,21' size='13x21' aw='12' lsb='0' />
<glyph ch='F' code='0046' bm='0' origin='234,21' size='13x21' aw='12' lsb='0' />
<glyph ch='G' code='0047' bm='0' origin='0,42' size='13x21' aw='12' lsb='0' />
<glyph ch='H' code='0048' bm='0' origin='13,42' size='13x21' aw='12' lsb='0' />
<glyph ch='I' code='0049' bm='0' origin='26,42' size='13x21' aw='12' lsb='0' />
<glyph ch='J' code='004a' bm='0' origin='39,42' size='13x21' aw='12' lsb='0' />
<glyph ch='K' code='004b' bm='0' origin='52,42' size='13x21' aw='12' lsb='0' />
<glyph ch='L' code='004c' bm='0' origin='65,42' size='13x21' aw='12' lsb='0' />
<glyph ch='M' code='004d' bm='0' origin='78,42' size='13x21' aw='12' lsb='0' />
<glyph ch='N' code='004e' bm='0' origin='91,42' size='13x21' aw='12' lsb='0' />
<glyph ch='O' code='004f' bm='0' origin='104,42' size='13x21' aw='12' lsb='0' />
<glyph ch='P' code='0050' bm='0' origin='117,42' size='13x21' aw='12' lsb='0' />
<glyph ch='Q' code='0051' bm='0' origin='130,42' size='13x21' aw='12' lsb='0' />
<glyph ch='R' code='0052' bm='0' origin='143,42' size='13x21' aw='12' lsb='0' />
<glyph ch='S' code='0053' bm='0' origin='156,42' size='13x21' aw='12' lsb='0' />
<glyph ch='T' code='0054' bm='0' origin='169,42' size='13x21' aw='12' lsb='0' />
<glyph ch='U' code='0055' bm='0' origin='182,42' size='13x21' aw='12' lsb='0' />
<glyph ch='V' code='0056' bm='0' origin='195,42' size='13x21' aw='12' lsb='0' />
<glyph ch='W' code='0057' bm='0' origin='208,42' size='13x21' aw='12' lsb='0' />
<glyph ch='X' code='0058' bm='0' origin='221,42' size='13x21' aw='12' lsb='0' />
<glyph ch='Y' code='0059' bm='0' origin='234,42' size='13x21' aw='12' lsb='0' />
<glyph ch='Z' code='005a' bm='0' origin='0,63' size='13x21' aw='12' lsb='0' />
<glyph ch='[' code='005b' bm='0' origin='13,63' size='13x21' aw='12' lsb='0' />
<glyph ch='\' code='005c' bm='0' origin='26,63' size='13x21' aw='12' lsb='0' />
<glyph ch=']' code='005d' bm='0' origin='39,63' size='13x21' aw='12' lsb='0' />
<glyph ch='^' code='005e' bm='0' origin='52,63' size='13x21' aw='12' lsb='0' />
<glyph ch='_' code='005f' bm='0' origin='65,63' size='13x21' aw='12' lsb='0' />
<glyph ch='`' code='0060' bm='0' origin='78,63' size='13x21' aw='12' lsb='0' />
<glyph ch='a' code='0061' bm='0' origin='91,63' size='13x21' aw='12' lsb='0' />
<glyph ch='b' code='0062' bm='0' origin='104,63' size='13x21' aw='12' lsb='0' />
<glyph ch='c' code='0063' bm='0' origin='117,63' size='13x21' aw='12' lsb='0' />
<glyph ch='d' code='0064' bm='0' origin='130,63' size='13x21' aw='12' lsb='0' />
<glyph ch='e' code='0065' bm='0' origin='143,63' size='13x21' aw='12' lsb='0' />
<glyph ch='f' code='0066' bm='0' origin='156,63' size='13x21' aw='12' lsb='0' />
<glyph ch='g' code='0067' bm='0' origin='169,63' size='13x21' aw='12' lsb='0' />
<glyph ch='h' code='0068' bm='0' origin='182,63' size='13x21' aw='12' lsb='0' />
<glyph ch='i' code='0069' bm='0' origin='195,63' size='13x21' aw='12' lsb='0' />
<glyph ch='j' code='006a' bm='0' origin='208,63' size='13x21' aw='12' lsb='0' />
<glyph ch='k' code='006b' bm='0' origin='221,63' size='13x21' aw='12' lsb='0' />
<glyph ch='l' code='006c' bm='0' origin='234,63' size='13x21' aw='12' lsb='0' />
<glyph ch='m' code='006d' bm='0' origin='0,84' size='13x21' aw='12' lsb='0' />
<glyph ch='n' code='006e' bm='0' origin='13,84' size='13x21' aw='12' lsb='0' />
<glyph ch='o' code='006f' bm='0' origin='26,84' size='13x21' aw='12' lsb='0' />
<glyph ch='p' code='0070' bm='0' origin='39,84' size='13x21' aw='12' lsb='0' />
<glyph ch='q' code='0071' bm='0' origin='52,84' size='13x21' aw='12' lsb='0' />
<glyph ch='r' code='0072' bm='0' origin='65,84' size='13x21' aw='12' lsb='0' />
<glyph ch='s' code='0073' bm='0' origin='78,84' size='13x21' aw='12' lsb='0' />
<glyph ch='t' code='0074' bm='0' origin='91,84' size='13x21' aw='12' lsb='0' />
<glyph ch='u' code='0075' bm='0' origin='104,84' size='13x21' aw='12' lsb='0' />
<glyph ch='v' code='0076' bm='0' origin='117,84' size='13x21' aw='12' lsb='0' />
<glyph ch='w' code='0077' bm='0' origin='130,84' size='13x21' aw='12' lsb='0' />
<glyph ch='x' code='0078' bm='0' origin='143,84' size='13x21' aw='12' lsb='0' />
<glyph ch='y' code='0079' bm='0' origin='156,84' size='13x21' aw='12' lsb='0' />
<glyph ch='z' code='007a' bm='0' origin='169,84' size='13x21' aw='12' lsb='0' />
<glyph ch='{' code='007b' bm='0' origin='182,84' size='13x21' aw='12' lsb='0' />
<glyph ch='|' code='007c' bm='0' origin='195,84' size='13x21' aw='12' lsb='0' />
<glyph ch='}' code='007d' bm='0' origin='208,84' size='13x21' aw='12' lsb='0' />
<glyph ch='~' code='007e' bm='0' origin='221,84' size='13x21' aw='12' lsb='0' />
<glyph ch='" + "\u00A0" + @"' code='00a0' bm='0' origin='234,84' size='13x21' aw='12' lsb='0' />
<glyph ch='¡' code='00a1' bm='0' origin='0,105' size='13x21' aw='12' lsb='0' />
<glyph ch='¢' code='00a2' bm='0' origin='13,105' size='13x21' aw='12' lsb='0' />
<glyph ch='£' code='00a3' bm='0' origin='26,105' size='13x21' aw='12' lsb='0' />
<glyph ch='¤' code='00a4' bm='0' origin='39,105' size='13x21' aw='12' lsb='0' />
<glyph ch='¥' code='00a5' bm='0' origin='52,105' size='13x21' aw='12' lsb='0' />
<glyph ch='¦' code='00a6' bm='0' origin='65,105' size='13x21' aw='12' lsb='0' />
<glyph ch='§' code='00a7' bm='0' origin='78,105' size='13x21' aw='12' lsb='0' />
<glyph ch='¨' code='00a8' bm='0' origin='91,105' size='13x21' aw='12' lsb='0' />
<glyph ch='©' code='00a9' bm='0' origin='104,105' size='13x21' aw='12' lsb='0' />
<glyph ch='ª' code='00aa' bm='0' origin='117,105' size='13x21' aw='12' lsb='0' />
<glyph ch='«' code='00ab' bm='0' origin='130,105' size='13x21' aw='12' lsb='0' />
<glyph ch='¬' code='00ac' bm='0' origin='143,105' size='13x21' aw='12' lsb='0' />
<glyph ch='" + "\u00AD" + @"' code='00ad' bm='0' origin='156,105' size='13x21' aw='12' lsb='0' />
<glyph ch='®' code='00ae' bm='0' origin='169,105' size='13x21' aw='12' lsb='0' />
<glyph ch='¯' code='00af' bm='0' origin='182,105' size='13x21' aw='12' lsb='0' />
<glyph ch='°' code='00b0' bm='0' origin='195,105' size='13x21' aw='12' lsb='0' />
<glyph ch='±' code='00b1' bm='0' origin='208,105' size='13x21' aw='12' lsb='0' />
<glyph ch='²' code='00b2' bm='0' origin='221,105' size='13x21' aw='12' lsb='0' />
<glyph ch='³' code='00b3' bm='0' origin='234,105' size='13x21' aw='12' lsb='0' />
<glyph ch='´' code='00b4' bm='0' origin='0,126' size='13x21' aw='12' lsb='0' />
<glyph ch='µ' code='00b5' bm='0' origin='13,126' size='13x21' aw='12' lsb='0' />
<glyph ch='¶' code='00b6' bm='0' origin='26,126' size='13x21' aw='12' lsb='0' />
<glyph ch='·' code='00b7' bm='0' origin='39,126' size='13x21' aw='12' lsb='0' />
<glyph ch='¸' code='00b8' bm='0' origin='52,126' size='13x21' aw='12' lsb='0' />
<glyph ch='¹' code='00b9' bm='0' origin='65,126' size='13x21' aw='12' lsb='0' />
<glyph ch='º' code='00ba' bm='0' origin='78,126' size='13x21' aw='12' lsb='0' />
<glyph ch='»' code='00bb' bm='0' origin='91,126' size='13x21' aw='12' lsb='0' />
<glyph ch='¼' code='00bc' bm='0' origin='104,126' size='13x21' aw='12' lsb='0' />
<glyph ch='½' code='00bd' bm='0' origin='117,126' size='13x21' aw='12' lsb='0' />
<glyph ch='¾' code='00be' bm='0' origin='130,126' size='13x21' aw='12' lsb='0' />
<glyph ch='¿' code='00bf' bm='0' origin='143,126' size='13x21' aw='12' lsb='0' />
<glyph ch='À' code='00c0' bm='0' origin='156,126' size='19x20' aw='16' lsb='0' />
<glyph ch='Á' code='00c1' bm='0' origin='175,126' size='13x21' aw='12' lsb='0' />
<glyph ch='Â' code='00c2' bm='0' origin='188,126' size='13x21' aw='12' lsb='0' />
<glyph ch='Ã' code='00c3' bm='0' origin='201,126' size='13x21' aw='12' lsb='0' />
<glyph ch='Ä' code='00c4' bm='0' origin='214,126' size='13x21' aw='12' lsb='0' />
<glyph ch='Å' code='00c5' bm='0' origin='227,126' size='13x21' aw='12' lsb='0' />
<glyph ch='Æ' code='00c6' bm='0' origin='240,126' size='13x21' aw='12' lsb='0' />
<glyph ch='Ç' code='00c7' bm='0' origin='0,147' size='13x21' aw='12' lsb='0' />
<glyph ch='È' code='00c8' bm='0' origin='13,147' size='19x20' aw='16' lsb='0' />
<glyph ch='É' code='00c9' bm='0' origin='32,147' size='13x21' aw='12' lsb='0' />
<glyph ch='Ê' code='00ca' bm='0' origin='45,147' size='13x21' aw='12' lsb='0' />
<glyph ch='Ë' code='00cb' bm='0' origin='58,147' size='13x21' aw='12' lsb='0' />
<glyph ch='Ì' code='00cc' bm='0' origin='71,147' size='13x21' aw='12' lsb='0' />
<glyph ch='Í' code='00cd' bm='0' origin='84,147' size='13x21' aw='12' lsb='0' />
<glyph ch='Î' code='00ce' bm='0' origin='97,147' size='13x21' aw='12' lsb='0' />
<glyph ch='Ï' code='00cf' bm='0' origin='110,147' size='13x21' aw='12' lsb='0' />
<glyph ch='Ð' code='00d0' bm='0' origin='123,147' size='13x21' aw='12' lsb='0' />
<glyph ch='Ñ' code='00d1' bm='0' origin='136,147' size='13x21' aw='12' lsb='0' />
<glyph ch='Ò' code='00d2' bm='0' origin='149,147' size='19x20' aw='16' lsb='0' />
<glyph ch='Ó' code='00d3' bm='0' origin='168,147' size='13x21' aw='12' lsb='0' />
<glyph ch='Ô' code='00d4' bm='0' origin='181,147' size='13x21' aw='12' lsb='0' />
<glyph ch='Õ' code='00d5' bm='0' origin='194,147' size='13x21' aw='12' lsb='0' />
<glyph ch='Ö' code='00d6' bm='0' origin='207,147' size='13x21' aw='12' lsb='0' />
<glyph ch='×' code='00d7' bm='0' origin='220,147' size='13x21' aw='12' lsb='0' />
<glyph ch='Ø' code='00d8' bm='0' origin='233,147' size='13x21' aw='12' lsb='0' />
<glyph ch='Ù' code='00d9' bm='0' origin='0,168' size='19x20' aw='16' lsb='0' />
<glyph ch='Ú' code='00da' bm='0' origin='19,168' size='13x21' aw='12' lsb='0' />
<glyph ch='Û' code='00db' bm='0' origin='32,168' size='13x21' aw='12' lsb='0' />
<glyph ch='Ü' code='00dc' bm='0' origin='45,168' size='13x21' aw='12' lsb='0' />
<glyph ch='Ý' code='00dd' bm='0' origin='58,168' size='13x21' aw='12' lsb='0' />
<glyph ch='Þ' code='00de' bm='0' origin='71,168' size='13x21' aw='12' lsb='0' />
<glyph ch='ß' code='00df' bm='0' origin='84,168' size='19x20' aw='16' lsb='0' />
<glyph ch='à' code='00e0' bm='0' origin='103,168' size='13x21' aw='12' lsb='0' />
<glyph ch='á' code='00e1' bm='0' origin='116,168' size='13x21' aw='12' lsb='0' />
<glyph ch='â' code='00e2' bm='0' origin='129,168' size='13x21' aw='12' lsb='0' />
<glyph ch='ã' code='00e3' bm='0' origin='142,168' size='13x21' aw='12' lsb='0' />
<glyph ch='ä' code='00e4' bm='0' origin='155,168' size='13x21' aw='12' lsb='0' />
<glyph ch='å' code='00e5' bm='0' origin='168,168' size='13x21' aw='12' lsb='0' />
<glyph ch='æ' code='00e6' bm='0' origin='181,168' size='13x21' aw='12' lsb='0' />
<glyph ch='ç' code='00e7' bm='0' origin='194,168' size='13x21' aw='12' lsb='0' />
<glyph ch='è' code='00e8' bm='0' origin='207,168' size='13x21' aw='12' lsb='0' />
<glyph ch='é' code='00e9' bm='0' origin='220,168' size='13x21' aw='12' lsb='0' />
<glyph ch='ê' code='00ea' bm='0' origin='233,168' size='13x21' aw='12' lsb='0' />
<glyph ch='ë' code='00eb' bm='0' origin='0,189' size='13x21' aw='12' lsb='0' />
<glyph ch='ì' code='00ec' bm='0' origin='13,189' size='13x21' aw='12' lsb='0' />
<glyph ch='í' code='00ed' bm='0' origin='26,189' size='13x21' aw='12' lsb='0' />
<glyph ch='î' code='00ee' bm='0' origin='39,189' size='13x21' aw='12' lsb='0' />
<glyph ch='ï' code='00ef' bm='0' origin='52,189' size='13x21' aw='12' lsb='0' />
<glyph ch='ð' code='00f0' bm='0' origin='65,189' size='13x21' aw='12' lsb='0' />
<glyph ch='ñ' code='00f1' bm='0' origin='78,189' size='13x21' aw='12' lsb='0' />
<glyph ch='ò' code='00f2' bm='0' origin='91,189' size='13x21' aw='12' lsb='0' />
<glyph ch='ó' code='00f3' bm='0' origin='104,189' size='13x21' aw='12' lsb='0' />
<glyph ch='ô' code='00f4' bm='0' origin='117,189' size='13x21' aw='12' lsb='0' />
<glyph ch='õ' code='00f5' bm='0' origin='130,189' size='13x21' aw='12' lsb='0' />
<glyph ch='ö' code='00f6' bm='0' origin='143,189' size='13x21' aw='12' lsb='0' />
<glyph ch='÷' code='00f7' bm='0' origin='156,189' size='13x21' aw='12' lsb='0' />
<glyph ch='ø' code='00f8' bm='0' origin='169,189' size='13x21' aw='12' lsb='0' />
<glyph ch='ù' code='00f9' bm='0' origin='182,189' size='13x21' aw='12' lsb='0' />
<glyph ch='ú' code='00fa' bm='0' origin='195,189' size='13x21' aw='12' lsb='0' />
<glyph ch='û' code='00fb' bm='0' origin='208,189' size='13x21' aw='12' lsb='0' />
<glyph ch='ü' code='00fc' bm='0' origin='221,189' size='13x21' aw='12' lsb='0' />
<glyph ch='ý' code='00fd' bm='0' origin='234,189' size='13x21' aw='12' lsb='0' />
<glyph ch='þ' code='00fe' bm='0' origin='0,210' size='13x21' aw='12' lsb='0' />
<glyph ch='ÿ' code='00ff' bm='0' origin='13,210' size='13x21' aw='12' lsb='0' />
<glyph ch='Œ' code='0152' bm='0' origin='26,210' size='13x21' aw='12' lsb='0' />
<glyph ch='œ' code='0153' bm='0' origin='39,210' size='13x21' aw='12' lsb='0' />
</glyphs>
</font>
";

		/// <summary>
		/// This font uses the same layout scheme as MainFont with a larger cell. Every visible
		/// glyph is 18x29 with aw 17, so origins step by 18 and rows are 29 pixels apart. Fourteen
		/// cells fit per row, at x 0 through 234, because a fifteenth at 252 would end at 270. For
		/// example, '.' sits at 234,0 and '/' wraps to 0,29. Only code points 0020 through 007E are
		/// listed, so the Latin-1 characters and Œ/œ found in MainFont have no entry here. The last
		/// glyph, '~' at 162,174, ends at y 203, inside the sheet. base and height are 23 and 29,
		/// compared with MainFont's 17 and 21.
		/// </summary>
		public const string MainFontLarge =
@"<?xml version='1.0' encoding='UTF-8' ?>
<font base='23' height='29'>
<bitmaps>
<bitmap id='0' name='mainfont-large-0.png' size='256x256' />
</bitmaps>
<glyphs>
<glyph ch=' ' code='0020' bm='0' origin='0,0' size='0x0' aw='17' lsb='0' />
<glyph ch='!' code='0021' bm='0' origin='0,0' size='18x29' aw='17' lsb='0' />
<glyph ch='&quot;' code='0022' bm='0' origin='18,0' size='18x29' aw='17' lsb='0' />
<glyph ch='#' code='0023' bm='0' origin='36,0' size='18x29' aw='17' lsb='0' />
<glyph ch='$' code='0024' bm='0' origin='54,0' size='18x29' aw='17' lsb='0' />
<glyph ch='%' code='0025' bm='0' origin='72,0' size='18x29' aw='17' lsb='0' />
<glyph ch='&amp;' code='0026' bm='0' origin='90,0' size='18x29' aw='17' lsb='0' />
<glyph ch='&#39;' code='0027' bm='0' origin='108,0' size='18x29' aw='17' lsb='0' />
<glyph ch='(' code='0028' bm='0' origin='126,0' size='18x29' aw='17' lsb='0' />
<glyph ch=')' code='0029' bm='0' origin='144,0' size='18x29' aw='17' lsb='0' />
<glyph ch='*' code='002a' bm='0' origin='162,0' size='18x29' aw='17' lsb='0' />
<glyph ch='+' code='002b' bm='0' origin='180,0' size='18x29' aw='17' lsb='0' />
<glyph ch=',' code='002c' bm='0' origin='198,0' size='18x29' aw='17' lsb='0' />
<glyph ch='-' code='002d' bm='0' origin='216,0' size='18x29' aw='17' lsb='0' />
<glyph ch='.' code='002e' bm='0' origin='234,0' size='18x29' aw='17' lsb='0' />
<glyph ch='/' code='002f' bm='0' origin='0,29' size='18x29' aw='17' lsb='0' />
<glyph ch='0' code='0030' bm='0' origin='18,29' size='18x29' aw='17' lsb='0' />
<glyph ch='1' code='0031' bm='0' origin='36,29' size='18x29' aw='17' lsb='0' />
<glyph ch='2' code='0032' bm='0' origin='54,29' size='18x29' aw='17' lsb='0' />
<glyph ch='3' code='0033' bm='0' origin='72,29' size='18x29' aw='17' lsb='0' />
<glyph ch='4' code='0034' bm='0' origin='90,29' size='18x29' aw='17' lsb='0' />
<glyph ch='5' code='0035' bm='0' origin='108,29' size='18x29' aw='17' lsb='0' />
<glyph ch='6' code='0036' bm='0' origin='126,29' size='18x29' aw='17' lsb='0' />
<glyph ch='7' code='0037' bm='0' origin='144,29' size='18x29' aw='17' lsb='0' />
<glyph ch='8' code='0038' bm='0' origin='162,29' size='18x29' aw='17' lsb='0' />
<glyph ch='9' code='0039' bm='0' origin='180,29' size='18x29' aw='17' lsb='0' />
<glyph ch=':' code='003a' bm='0' origin='198,29' size='18x29' aw='17' lsb='0' />
<glyph ch=';' code='003b' bm='0' origin='216,29' size='18x29' aw='17' lsb='0' />
<glyph ch='&lt;' code='003c' bm='0' origin='234,29' size='18x29' aw='17' lsb='0' />
<glyph ch='=' code='003d' bm='0' origin='0,58' size='18x29' aw='17' lsb='0' />
<glyph ch='&gt;' code='003e' bm='0' origin='18,58' size='18x29' aw='17' lsb='0' />
<glyph ch='?' code='003f' bm='0' origin='36,58' size='18x29' aw='17' lsb='0' />
<glyph ch='@' code='0040' bm='0' origin='54,58' size='18x29' aw='17' lsb='0' />
<glyph ch='A' code='0041' bm='0' origin='72,58' size='18x29' aw='17' lsb='0' />
<glyph ch='B' code='0042' bm='0' origin='90,58' size='18x29' aw='17' lsb='0' />
<glyph ch='C' code='0043' bm='0' origin='108,58' size='18x29' aw='17' lsb='0' />
<glyph ch='D' code='0044' bm='0' origin='126,58' size='18x29' aw='17' lsb='0' />
<glyph ch='E' code='0045' bm='0' origin='144,58' size='18x29' aw='17' lsb='0' />
<glyph ch='F' code='0046' bm='0' origin='162,58' size='18x29' aw='17' lsb='0' />
<glyph ch='G' code='0047' bm='0' origin='180,58' size='18x29' aw='17' lsb='0' />
<glyph ch='H' code='0048' bm='0' origin='198,58' size='18x29' aw='17' lsb='0' />
<glyph ch='I' code='0049' bm='0' origin='216,58' size='18x29' aw='17' lsb='0' />
<glyph ch='J' code='004a' bm='0' origin='234,58' size='18x29' aw='17' lsb='0' />
<glyph ch='K' code='004b' bm='0' origin='0,87' size='18x29' aw='17' lsb='0' />
<glyph ch='L' code='004c' bm='0' origin='18,87' size='18x29' aw='17' lsb='0' />
<glyph ch='M' code='004d' bm='0' origin='36,87' size='18x29' aw='17' lsb='0' />
<glyph ch='N' code='004e' bm='0' origin='54,87' size='18x29' aw='17' lsb='0' />
<glyph ch='O' code='004f' bm='0' origin='72,87' size='18x29' aw='17' lsb='0' />
<glyph ch='P' code='0050' bm='0' origin='90,87' size='18x29' aw='17' lsb='0' />
<glyph ch='Q' code='0051' bm='0' origin='108,87' size='18x29' aw='17' lsb='0' />
<glyph ch='R' code='0052' bm='0' origin='126,87' size='18x29' aw='17' lsb='0' />
<glyph ch='S' code='0053' bm='0' origin='144,87' size='18x29' aw='17' lsb='0' />
<glyph ch='T' code='0054' bm='0' origin='162,87' size='18x29' aw='17' lsb='0' />
<glyph ch='U' code='0055' bm='0' origin='180,87' size='18x29' aw='17' lsb='0' />
<glyph ch='V' code='0056' bm='0' origin='198,87' size='18x29' aw='17' lsb='0' />
<glyph ch='W' code='0057' bm='0' origin='216,87' size='18x29' aw='17' lsb='0' />
<glyph ch='X' code='0058' bm='0' origin='234,87' size='18x29' aw='17' lsb='0' />
<glyph ch='Y' code='0059' bm='0' origin='0,116' size='18x29' aw='17' lsb='0' />
<glyph ch='Z' code='005a' bm='0' origin='18,116' size='18x29' aw='17' lsb='0' />
<glyph ch='[' code='005b' bm='0' origin='36,116' size='18x29' aw='17' lsb='0' />
<glyph ch='\' code='005c' bm='0' origin='54,116' size='18x29' aw='17' lsb='0' />
<glyph ch=']' code='005d' bm='0' origin='72,116' size='18x29' aw='17' lsb='0' />
<glyph ch='^' code='005e' bm='0' origin='90,116' size='18x29' aw='17' lsb='0' />
<glyph ch='_' code='005f' bm='0' origin='108,116' size='18x29' aw='17' lsb='0' />
<glyph ch='`' code='0060' bm='0' origin='126,116' size='18x29' aw='17' lsb='0' />
<glyph ch='a' code='0061' bm='0' origin='144,116' size='18x29' aw='17' lsb='0' />
<glyph ch='b' code='0062' bm='0' origin='162,116' size='18x29' aw='17' lsb='0' />
<glyph ch='c' code='0063' bm='0' origin='180,116' size='18x29' aw='17' lsb='0' />
<glyph ch='d' code='0064' bm='0' origin='198,116' size='18x29' aw='17' lsb='0' />
<glyph ch='e' code='0065' bm='0' origin='216,116' size='18x29' aw='17' lsb='0' />
<glyph ch='f' code='0066' bm='0' origin='234,116' size='18x29' aw='17' lsb='0' />
<glyph ch='g' code='0067' bm='0' origin='0,145' size='18x29' aw='17' lsb='0' />
<glyph ch='h' code='0068' bm='0' origin='18,145' size='18x29' aw='17' lsb='0' />
<glyph ch='i' code='0069' bm='0' origin='36,145' size='18x29' aw='17' lsb='0' />
<glyph ch='j' code='006a' bm='0' origin='54,145' size='18x29' aw='17' lsb='0' />
<glyph ch='k' code='006b' bm='0' origin='72,145' size='18x29' aw='17' lsb='0' />
<glyph ch='l' code='006c' bm='0' origin='90,145' size='18x29' aw='17' lsb='0' />
<glyph ch='m' code='006d' bm='0' origin='108,145' size='18x29' aw='17' lsb='0' />
<glyph ch='n' code='006e' bm='0' origin='126,145' size='18x29' aw='17' lsb='0' />
<glyph ch='o' code='006f' bm='0' origin='144,145' size='18x29' aw='17' lsb='0' />
<glyph ch='p' code='0070' bm='0' origin='162,145' size='18x29' aw='17' lsb='0' />
<glyph ch='q' code='0071' bm='0' origin='180,145' size='18x29' aw='17' lsb='0' />
<glyph ch='r' code='0072' bm='0' origin='198,145' size='18x29' aw='17' lsb='0' />
<glyph ch='s' code='0073' bm='0' origin='216,145' size='18x29' aw='17' lsb='0' />
<glyph ch='t' code='0074' bm='0' origin='234,145' size='18x29' aw='17' lsb='0' />
<glyph ch='u' code='0075' bm='0' origin='0,174' size='18x29' aw='17' lsb='0' />
<glyph ch='v' code='0076' bm='0' origin='18,174' size='18x29' aw='17' lsb='0' />
<glyph ch='w' code='0077' bm='0' origin='36,174' size='18x29' aw='17' lsb='0' />
<glyph ch='x' code='0078' bm='0' origin='54,174' size='18x29' aw='17' lsb='0' />
<glyph ch='y' code='0079' bm='0' origin='72,174' size='18x29' aw='17' lsb='0' />
<glyph ch='z' code='007a' bm='0' origin='90,174' size='18x29' aw='17' lsb='0' />
<glyph ch='{' code='007b' bm='0' origin='108,174' size='18x29' aw='17' lsb='0' />
<glyph ch='|' code='007c' bm='0' origin='126,174' size='18x29' aw='17' lsb='0' />
<glyph ch='}' code='007d' bm='0' origin='144,174' size='18x29' aw='17' lsb='0' />
<glyph ch='~' code='007e' bm='0' origin='162,174' size='18x29' aw='17' lsb='0' />
</glyphs>
</font>
";

		/// <summary>
		/// Only the ten digits 0 to 9 are defined, each an 8x16 cell with aw 8. They are laid out
		/// in a single row from x 0 to 72, so the strip covers 80 pixels of the 256-wide sheet. No
		/// other character has a glyph entry here, not even space. Unlike the other two fonts, this
		/// one carries a kernpairs element, but it is empty; none of the three fonts lists any
		/// kerning pair. The literal also keeps an empty line after the closing font tag, so the
		/// string ends with two line breaks rather than one.
		/// </summary>
		public const string MainFontSmall =
@"<?xml version='1.0' encoding='UTF-8' ?>
<font base='13' height='16'>
<bitmaps>
<bitmap id='0' name='mainfont-small-0.png' size='256x256' />
</bitmaps>
<glyphs>
<glyph ch='0' code='0030' bm='0' origin='0,0' size='8x16' aw='8' lsb='0' />
<glyph ch='1' code='0031' bm='0' origin='8,0' size='8x16' aw='8' lsb='0' />
<glyph ch='2' code='0032' bm='0' origin='16,0' size='8x16' aw='8' lsb='0' />
<glyph ch='3' code='0033' bm='0' origin='24,0' size='8x16' aw='8' lsb='0' />
<glyph ch='4' code='0034' bm='0' origin='32,0' size='8x16' aw='8' lsb='0' />
<glyph ch='5' code='0035' bm='0' origin='40,0' size='8x16' aw='8' lsb='0' />
<glyph ch='6' code='0036' bm='0' origin='48,0' size='8x16' aw='8' lsb='0' />
<glyph ch='7' code='0037' bm='0' origin='56,0' size='8x16' aw='8' lsb='0' />
<glyph ch='8' code='0038' bm='0' origin='64,0' size='8x16' aw='8' lsb='0' />
<glyph ch='9' code='0039' bm='0' origin='72,0' size='8x16' aw='8' lsb='0' />
</glyphs>
<kernpairs>
</kernpairs>
</font>

";

	}
}
