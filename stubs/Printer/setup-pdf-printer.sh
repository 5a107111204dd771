#!/usr/bin/env bash
# Stand-in for the pharmacy's printer: a CUPS queue "RPPMAN-PDF" (Debian's cups-pdf) that writes
# each print as a PDF, made the default printer, so that a print of RPPMAN can be looked at; and
# fonts.conf, which gives the Windows font names the prints ask for the IPA and OCR-B fonts.
# Run once as root:  stubs/Printer/setup-pdf-printer.sh
# A print by user U lands in ~U/PDF/ (cups-pdf's default), e.g. /root/PDF/ for root.
set -euo pipefail
cd "$(dirname "$0")"
export DEBIAN_FRONTEND=noninteractive
apt-get install -y cups printer-driver-cups-pdf fonts-ipafont-gothic fonts-ipafont-mincho fonts-ocr-b
install -m 644 fonts.conf /etc/fonts/conf.d/65-rppman-windows-fonts.conf
fc-cache -f >/dev/null
# cairo names each font subset of a print by its family (every one IPAGothic), and Ghostscript's
# pdfwrite takes fonts of one name for one font: a glyph whose number another subset has used
# already becomes a bitmap of a Type 3 font, with no text. cups-pdf's Ghostscript call is its
# default with a definefont run before the print that names each font by its key (f-0-0, f-0-1, ...).
sed -i '/^GSCall /d' /etc/cups/cups-pdf.conf
cat >> /etc/cups/cups-pdf.conf <<'EOF'
GSCall %s -q -dCompatibilityLevel=%s -dNOPAUSE -dBATCH -dSAFER -sDEVICE=pdfwrite -sOutputFile="%s" -dAutoRotatePages=/PageByPage -dAutoFilterColorImages=false -dColorImageFilter=/FlateEncode -dPDFSETTINGS=/prepress -c "/definefont { dup /FontName 3 index put //definefont } bind def" -f %s
EOF
# Without systemd (a container) the scheduler is not started by the package.
running() { lpstat -r 2>/dev/null | grep -q '^scheduler is running'; }
if ! running; then
  mkdir -p /run/cups
  cupsd
  for _ in $(seq 50); do running && break; sleep 0.1; done
fi
lpadmin -p RPPMAN-PDF -E -v cups-pdf:/ -m lsb/usr/cups-pdf/CUPS-PDF_opt.ppd -o PageSize=A4
lpadmin -d RPPMAN-PDF
lpstat -p RPPMAN-PDF -d
