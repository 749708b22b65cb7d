/*
 * Reverses each line's characters so mixed text reads right to left, while runs of ASCII letters,
 * digits and . / : - keep their order as single blocks. Each line is built by prepending to lnStr
 * and is appended to the output when its line break is reached.
 */
using System;

namespace AssemblyCSharp {
public class StringRTLReverser {
    public StringRTLReverser() { }
    // テキストの文字列を行ごとにRTL表現に置換する
    public static string ReverseIt( string inputStr ) {
        string fnStr = inputStr;
        string lnStr = string.Empty;
        // 区切り文字
        string delimiter = "\n\r";
        // 置換対象外文字
        string nonRTLChar = "0123456789./:-ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz";
        // 置換対象の文字
        string rtlChar = @"";
        string outputStr = string.Empty;
        string tmpWord = string.Empty;
        int len = inputStr.Length;
        for ( int i = 0 ; i < len ; i++ ) {
            if ( delimiter.IndexOf( inputStr[i] ) >= 0 ) {
                if ( tmpWord != string.Empty ) {
                    // A pending left-to-right run is placed before the line so far, then the break
                    // character goes at the end of the reversed line.
                    lnStr = tmpWord + lnStr;
                    tmpWord = string.Empty;
                }
                lnStr += fnStr[i];
            } else if ( nonRTLChar.IndexOf( fnStr[i] ) >= 0 ) {
                tmpWord += fnStr[i];
            } else {
                if ( tmpWord != string.Empty ) {
                    lnStr = tmpWord + lnStr;
                    tmpWord = string.Empty;
                }
                rtlChar = fnStr[i] + "";
                // For "ab cd", the run "ab" is prepended, then the space, then "cd", giving "cd
                // ab".
                lnStr = rtlChar + lnStr;
            }
            // A line is emitted at '\n', or at a '\r' that no '\n' follows, so "\r\n" ends one line.
            if ( fnStr[i] == '\n' || ( fnStr[i] == '\r' && ( i + 1 == len || fnStr[i + 1] != '\n' ) ) ) {
                outputStr += lnStr;
                lnStr = string.Empty;
            }
        }
        // Text without a final line break still has its last run and line flushed here.
        if ( tmpWord != string.Empty ) {
            lnStr = tmpWord + lnStr;
            tmpWord = string.Empty;
        }
        outputStr += lnStr;
        return outputStr;
    }
}
}
