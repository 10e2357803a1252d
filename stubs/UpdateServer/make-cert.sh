#!/usr/bin/env bash
# STAND-IN FOR: the maker's update service's real HTTPS certificate (a public CA-issued one on
# the real server). Makes, once, a self-signed certificate for 127.0.0.1 and makes Mono trust it,
# so the installer's plain HttpClient (no validation callback) accepts update_server.py.
#
# Usage: make-cert.sh [FOLDER]      (default $HRAPI_CERT_DIR or $HOME/.hrapi-stubs/cert)
# Writes FOLDER/cert.pem and FOLDER/key.pem (kept if both exist), then runs
#     cert-sync --user FOLDER/cert.pem
# which adds it to the current user's Mono trust store (~/.config/.mono/new-certs/Trust/), the
# store Mono's HttpClient (btls) reads; the system store (/etc/ssl/certs) is not needed.
#
# What cert-sync alone does NOT cover (found with Mono 6.8): Mono's btls checks the URL's host as a
# DNS name even when it is an IP address, so a certificate with only IP:127.0.0.1 fails with
# CERTIFICATE_VERIFY_FAILED for https://127.0.0.1:PORT/ (while https://localhost:PORT/ passes).
# The certificate therefore also carries DNS:127.0.0.1 in its subjectAltName:
#     subjectAltName = IP:127.0.0.1, DNS:127.0.0.1, DNS:localhost   (and basicConstraints CA:TRUE)
# With that plus cert-sync --user, a plain HttpClient (no validation callback) GETs
# https://127.0.0.1:PORT/updatefile/19004/0.0.0.0/19004 successfully. Trust is per user: run this
# as the user that runs the installer.
# Needs: openssl, cert-sync (Debian package ca-certificates-mono / mono-devel).
set -euo pipefail

dir="${1:-${HRAPI_CERT_DIR:-$HOME/.hrapi-stubs/cert}}"
mkdir -p "$dir"
cert="$dir/cert.pem"
key="$dir/key.pem"

if [ ! -s "$cert" ] || [ ! -s "$key" ] \
   || ! openssl x509 -in "$cert" -noout -ext subjectAltName 2>/dev/null | grep -q "DNS:127.0.0.1"; then
    openssl req -x509 -newkey rsa:2048 -sha256 -nodes -days 3650 \
        -keyout "$key" -out "$cert" \
        -subj "/CN=127.0.0.1/O=HRAPI update service stand-in" \
        -addext "subjectAltName=IP:127.0.0.1,DNS:127.0.0.1,DNS:localhost" \
        -addext "basicConstraints=critical,CA:TRUE" \
        -addext "keyUsage=critical,digitalSignature,keyEncipherment,keyCertSign" \
        -addext "extendedKeyUsage=serverAuth" 2>/dev/null
    chmod 600 "$key"
    echo "certificate made: $cert"
fi

# Idempotent: cert-sync only adds what is not yet in the store.
cert-sync --quiet --user "$cert"
echo "Mono trusts: $cert"
